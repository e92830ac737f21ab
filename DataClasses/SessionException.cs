using System;

namespace DataClasses {
    /// <summary>
    /// Класс описания исключения сессии
    /// </summary>
    public class SessionException : Exception {
        /// <summary>
        /// Only a message is carried; there is no inner exception.
        /// </summary>
        public SessionException(string message) : base(message) {}
    }
}
