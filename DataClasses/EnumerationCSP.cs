namespace DataClasses
{
    /// <summary>
    /// Перечисление криптопровайдеров используемых в системе
    /// </summary>
    /// 
    public enum EnumerationCSP
    {
        TalvivioCSP = 1
    }





}
