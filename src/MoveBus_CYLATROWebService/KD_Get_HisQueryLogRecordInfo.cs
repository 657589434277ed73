/*
 * Holds one log record of a user id, name, type, cph and three times as a [Serializable] object
 * with pass-through properties over private fields. Every value-type member is nullable, so any of
 * the numbers or times can be absent.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_Get_HisQueryLogRecordInfo
    {
        /// <summary>
        /// userid is an int? here but a string in the other classes of this namespace, so moving it
        /// between them needs an explicit conversion and a rule for null.
        /// </summary>
        private int? _userid;
        private string _name;
        private int? _type;
        private string _cph;
        private DateTime? _time;
        /// <summary>
        /// starttime and endtime are stored independently; nothing here checks that starttime comes
        /// before endtime or that time falls between them.
        /// </summary>
        private DateTime? _starttime;
        private DateTime? _endtime;

        public int? userid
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

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public int? Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        public string cph
        {
            get
            {
                return this._cph;
            }
            set
            {
                this._cph = value;
            }
        }

        public DateTime? time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }

        public DateTime? starttime
        {
            get
            {
                return this._starttime;
            }
            set
            {
                this._starttime = value;
            }
        }

        public DateTime? endtime
        {
            get
            {
                return this._endtime;
            }
            set
            {
                this._endtime = value;
            }
        }
    }
}
