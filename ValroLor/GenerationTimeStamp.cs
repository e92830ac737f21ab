/*
 * Holds the result of a timestamp check as public mutable fields with no logic of its own.
 */
using System;
using DsLib;
using DsLib.Trust;
using DsLib.CmsSignature;
using DsLib.Algorithms;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.Pkcs.BIT_ASN1;
using DsLib.Pkix;
using DsLib.ASN1;
using DsLib.ASN1.PKIX1Explicit88;
using System.Security.Cryptography.X509Certificates;
using DsLib.Certificates;


namespace ValroLor
{
	internal class GenerationTimeStamp
	{
		/// <summary>
		/// Starts as an empty string, so it is never null on a fresh instance; the other fields
		/// keep their defaults of false, DateTime.MinValue and null.
		/// </summary>
		public string strTsState = string.Empty;
		public bool IsValid;
		public DateTime dtGenerationTime;
		public Certificate tspCert;

		public GenerationTimeStamp()
		{
		}
	}
}
