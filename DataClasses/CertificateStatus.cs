namespace DataClasses
{
	/// <summary>
	/// Состояния сертификата
	/// </summary>
	public enum CertificateStatus
	{
		/// <summary>
		/// Вроде все в порядке.
		/// </summary>
		Fit = 1,
		/// <summary>
		/// Срок действия исттек.
		/// </summary>
		Overdue = 2,
		/// <summary>
		/// Ошибка проерки
		/// </summary>
		Error = 101,
        /// <summary>
        /// Во время проверки нашли аккаунт, соотвествующий сертификату, был уже онлайн.
        /// </summary>
        ErrorOnlineAlready = 102,
        
	}
}
