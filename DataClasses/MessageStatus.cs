namespace DataClasses {
	/// <summary>
	/// Статус сообщения
	/// </summary>
	public static class MessageStatus	{
		/// <summary>
		/// Символ, обозначающий статус документа "Документ не отправляется"
		/// </summary>
		public static int NotSended		= 1;


		/// <summary>
		/// Символ, обозначающий статус документа "Документ отправляется"
		/// </summary>
		public static int Sending		= 2;


		/// <summary>
		/// Символ, обозначающий статус документа "Документ отправлен"
		/// </summary>
		public static int Sended		= 3;


		/// <summary>
		/// Символ, обозначающий статус документа "Документ принимается"
		/// </summary>
		public static int Recieving		= 4;


		/// <summary>
		/// Символ, обозначающий статус документа "Документ принят"
		/// </summary>
		public static int Recieved		= 5;


		/// <summary>
		/// Символ, обозначающий статус документа "При обмене документами возникла ошибка"
		/// </summary>
		public static int Error			= 6;

		/// <summary>
		/// Символ, обозначающий статус документа "Документ подлежит аннулированию"
		/// </summary>
		public static int Canceled		= 7;
	}
}
