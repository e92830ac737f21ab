/*
 * Holds an account guid and its alias in public fields; both start empty, and the constructor
 * overwrites them as given.
 */
namespace ClientCore
{
    internal class InformationNodeReciever
    {
        public string VarGuidAcc = string.Empty;
        public string VarAliasAcc = string.Empty;

        public InformationNodeReciever(string VarGuidAcc, string VarAliasAcc)
        {
            this.VarGuidAcc = VarGuidAcc;
            this.VarAliasAcc = VarAliasAcc;
        }
    }
}
