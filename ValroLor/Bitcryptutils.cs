/*
 * Turns a list of token certificates into an XML string, and keeps at most one logged-in PKCS#11
 * session per device at a time. SessionBuffer.Login opens a session on the device's USB slot, logs
 * in with its PIN and records it together with a one-count semaphore, which it takes at once.
 * Logout logs that session out, removes the record and releases the semaphore. A second Login for
 * a recorded device waits on that semaphore, so use of one device is serialized. Every Login must
 * be matched by a Logout, or later Logins for that device block for good.
 */
using System;
using System.Collections.Generic;
using DsLib;
using DsLib.Transport;
using System.Xml.Linq;
using System.Linq;
using System.Threading;
using Cl3ClientLib;
using RenraDex;
using DsLib.PrivateKeys;

namespace ValroLor
{
    #region cCertificateWithAttribute Class
    /// <summary>
    /// Holds one certificate's base64 encoding and the CN, OU and SERIALNUMBER values read from its
    /// subject.
    /// </summary>
    internal class cCertificateWithAttribute
    {
        private string sCN = string.Empty;
        private string sOU = string.Empty;
        private string sBase64Cert = string.Empty;
        private string sSerialNumber = string.Empty;
        public string CN
        {
            get { return sCN; }
            set { sCN = value; }
        }
        public string OU
        {
            get { return sOU; }
            set { sOU = value; }
        }

        public string SERIALNUMBER
        {
            get { return sSerialNumber; }
            set { sSerialNumber = value; }
        }
        public string Base64Cert
        {
            get { return sBase64Cert; }
            set { sBase64Cert = value; }
        }

        /// <summary>
        /// Builds a TokenCerificates element with one Cerificate child per input certificate, in
        /// list order, each holding Base64Cert, CN and OU. Returns an empty string for a null or
        /// empty list, and also when any step throws.
        /// </summary>
        public static string GetCertificateListWithAttribute(List<Certificate> lstCerts)
        {
            try
            {
                string strXML = string.Empty;

                if (lstCerts != null && lstCerts.Count > 0)
                {
                    List<cCertificateWithAttribute> lstWA = new List<cCertificateWithAttribute>();

                    foreach (Certificate cert in lstCerts)
                    {
                        cCertificateWithAttribute certwa = new cCertificateWithAttribute();
                        // The base64 text comes from the certificate's encoded bytes as returned
                        // by getEncoded.
                        certwa.Base64Cert = Convert.ToBase64String(cert.getEncoded());
                        string CN = string.Empty;
                        string OU = string.Empty;
                        string SERIALNUMBER = string.Empty;
                        // Each subject field starts as an empty string, which stays in place
                        // unless getSubjectName writes a value through the ref argument.
                        cert.getSubjectName("CN", ref CN);
                        cert.getSubjectName("OU", ref OU);
                        cert.getSubjectName("SERIALNUMBER", ref SERIALNUMBER);

                        certwa.CN = CN;
                        certwa.OU = OU;
                        certwa.sSerialNumber = SERIALNUMBER;

                        lstWA.Add(certwa);
                    }


                    return new XElement("TokenCerificates",
                            from certwa in lstWA
                            select new XElement("Cerificate",
                                new XElement("Base64Cert", certwa.Base64Cert),
                                    new XElement("CN", certwa.CN),
                                    new XElement("OU", certwa.OU))).ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

    }

    #endregion

    internal class SessDevice
    {
        /// <summary>
        /// The device is matched with Equals, and its PIN is used for login and PIN checks.
        /// </summary>
        internal cDevice device;
        internal Pkcs11Session p11session;
        /// <summary>
        /// Starts with count 1 and is taken right away in Login, so the next Login for this device
        /// blocks until Logout releases it.
        /// </summary>
        internal Semaphore mut = new Semaphore(1,1);
    }

    internal static class SessionBuffer
    {
        static List<SessDevice> lstSessions = new List<SessDevice>();
        static Object objSync = new Object();
        internal static Pkcs11Session Login(cDevice device, Pkcs11Module p11module)
        {
            return Login(device, p11module, false);
        }
        /// <summary>
        /// With bIsCheckPin set, this only checks the PIN and returns null. For a recorded device
        /// it compares the trimmed PINs, and otherwise it opens a session, logs in and logs out at
        /// once.
        /// </summary>
        internal static Pkcs11Session Login(cDevice device, Pkcs11Module p11module, bool bIsCheckPin)
        {
            // Login and Logout both lock the list itself, so the two hold the same lock.
            lock (lstSessions)
            {
                foreach (SessDevice xs in lstSessions)
                {
                    if (xs.device.Equals(device))
                    {
                        if (bIsCheckPin)
                        {
                            // A mismatch throws without touching the token. A match returns null
                            // without any login.
                            if (device.PIN.Trim() != xs.device.PIN.Trim())
                            {
                                throw new Exception("Невірний ПІН");
                            }
                            else
                            {
                                //PIN правильный
                                return null;
                            }
                        }
                        else
                        {
                            // Blocks until the semaphore of the stored entry for this device is
                            // released, letting go of the list lock while it waits.
                            Monitor.Exit(lstSessions);
                            try
                            {
                                // Logout removes this entry before it releases the semaphore, so
                                // once the wait ends a fresh entry can be added without a
                                // duplicate.
                                xs.mut.WaitOne();
                            }
                            finally
                            {
                                Monitor.Enter(lstSessions);
                            }
                            // The list may have changed while its lock was released, so
                            // enumeration must stop here rather than continue.
                            break;
                        }
                    }
                }

                // Reached when no entry exists or after waiting for the old one, and in check-PIN
                // mode for an unrecorded device.
                Pkcs11Session pksession = p11module.newSession((uint)device.UsbSlot);
                pksession.login(device.PIN);
                if (bIsCheckPin)
                {
                    pksession.logout();
                    return null;
                }

                SessDevice xd = new SessDevice();
                xd.device = device;
                xd.p11session = pksession;
                // The count goes from 1 to 0 without blocking, which marks the device as in use.
                xd.mut.WaitOne();
                lstSessions.Add(xd);
                return pksession;
            }
        }
        /// <summary>
        /// Returns false if no entry matches. If logout throws, the entry is still removed and its
        /// semaphore released, so waiting callers can go on.
        /// </summary>
        internal static Boolean Logout(cDevice device)
        {
            lock(lstSessions)
            {
                foreach (SessDevice xs in lstSessions)
                {
                    if (xs.device.Equals(device))
                    {
                        try
                        {
                            xs.p11session.logout();
                        }
                        finally
                        {
                            lstSessions.Remove(xs);
                            xs.mut.Release();
                        }
                        return true;
                    }
                }
                return false;
            }
        }
    }

}
