/*
 * Groups a user id, a company id, a note and Num into one [Serializable] object whose properties
 * store and return their values unchanged.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTonJiAlarmTypeInfo
    {
        private string _userid;
        private int? _companyid;
        private string _note;
        /// <summary>
        /// Nullable, so a missing Num stays null instead of reading 0; sums over several objects
        /// should check HasValue, because lifted arithmetic with a null operand gives null.
        /// </summary>
        private int? _num;

        public string userid
        {
            get
            {
                return this._userid;
            }
            set
            {
                this._userid = value;
            }
        }

        public int? companyid
        {
            get
            {
                return this._companyid;
            }
            set
            {
                this._companyid = value;
            }
        }

        public string note
        {
            get
            {
                return this._note;
            }
            set
            {
                this._note = value;
            }
        }

        public int? Num
        {
            get
            {
                return this._num;
            }
            set
            {
                this._num = value;
            }
        }
    }
}
