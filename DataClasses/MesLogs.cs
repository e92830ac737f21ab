using System;

namespace DataClasses {
	/// <summary>
	/// Описывает структуру для хранения данных квитанционной переписки 
	/// для вывода в журнал на форме "История отправки/получения электронных документов " 
	/// </summary>
	public class MesLogs {
		/// <summary>Тип сообщения</summary>
		public string	TypeMessage = string.Empty;
		/// <summary>Дата и время фиксации сообщения</summary>
		public DateTime Date;
		/// <summary>Детальное сообщение о работе программы</summary>
		public string	Message = string.Empty;
		/// <summary>Код результата передачи электронного документа</summary>
		public bool		IsDelivOrder = false;
		/// <summary>Код результата документарной подтверждаемости электронного документа</summary>
		public bool		IsReadOrder = false;
		/// <summary>
		/// Номер входящего документа
		/// </summary>
		public string	InputNumED = string.Empty;
	}
}
