namespace ModuleMailCooperate
{
    /// <summary>
    /// One recipient of a message read from the exchange folder: its alias name, or its
    /// certificate bytes when the other program gave one.
    /// </summary>
    public class AddressInfo
    {
        public string Name;
        public byte[] Certificate;
    }
}
