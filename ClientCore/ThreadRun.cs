/*
 * Bundles a Thread reference with a guid, name and message string in public fields, all filled as
 * given by the constructor; nothing here starts, joins or inspects the thread.
 */
namespace ClientCore
{
    using System.Threading;

    internal class ThreadRun
    {
        public Thread RefThread;
        public string ThreadGuid = string.Empty;
        public string ThreadName = string.Empty;
        public string ThreadMessage = string.Empty;

        public ThreadRun(Thread VarRefThread, string VarThreadGuid, string VarThreadName, string VarThreadMessage)
        {
            this.RefThread = VarRefThread;
            this.ThreadGuid = VarThreadGuid;
            this.ThreadName = VarThreadName;
            this.ThreadMessage = VarThreadMessage;
        }
    }
}
