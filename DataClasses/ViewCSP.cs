namespace DataClasses {
	/// <summary>
	/// Описание класса для визуального отображения списка криптопровайдеров
	/// </summary>
	public class ViewCSP {
		/// <summary>
		/// Entries start with empty strings, never null, until set; SelectCSP alone is nullable so
		/// an entry can exist with no provider ID assigned.
		/// </summary>
		private string _CodeCSP = string.Empty;
		/// <summary>
		/// Получить/установить код криопропровайдера 
		/// </summary>
		public string CodeCSP {
			get { return _CodeCSP; }
			set { _CodeCSP = value; }
		}

		private string _NameCSP = string.Empty;
		/// <summary>
		/// Получить/установить имя криопропровайдера
		/// </summary>
		public string NameCSP {
			get { return _NameCSP; }
			set { _NameCSP = value; }	
		}

		private string _FullNameCSP = string.Empty;
		/// <summary>
		/// Получить/установить полное имя криопропровайдера
		/// </summary>
		public string FullNameCSP {
			get { return _FullNameCSP; }
			set { _FullNameCSP = value; }
		}

		private EnumerationCSP? _SelectCSP = null;
		/// <summary>
		/// Получить/установить ID выбранного криопропровайдера
		/// </summary>
		public EnumerationCSP? SelectCSP {
			get { return _SelectCSP; }
			set { _SelectCSP = value; }
		}
	}
}
