namespace DataClasses.DataContracts
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    /// <summary>
    /// Dto class of operation result
    /// </summary>
    [DataContract]
    public class ResultData
    {
        /// <summary>
        /// Result code of the operation; the enum starts at 1, so a default zero value matches
        /// neither Ok nor Error.
        /// </summary>
        [DataMember]
        public enResult OperationResult { get; set; }

        [DataMember]
        public DateTime? OperationDate { get; set; }

        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Indexes into the transmitted attachment list for which the operation succeeded.
        /// </summary>
        [DataMember]
        // List of indexes in the пут of transmitted attachments for which the operation is successful
        public List<int> OperSuccessList { get; set; }

        /// <summary>
        /// Indexes into the transmitted attachment list for which the operation failed.
        /// </summary>
        [DataMember]
        // List of indexes in the put of transmitted attachments for which the operation is unsuccessful
        public List<int> OperFailedList { get; set; }

        /// <summary>
        /// Values are fixed at 1 and 2 because both sides of the contract exchange them as numbers.
        /// </summary>
        public enum enResult
        {
            Ok=1,
            Error=2
        }
    }
}
