/*
 * Holds one message-note record as a mutable [Serializable] object. Each public property reads and
 * writes exactly one private field, with no checks, defaults or links between members, so the
 * object carries exactly what its filler puts in.
 */
namespace MoveBus
{
    using System;

    /// <summary>
    /// Because the class is marked [Serializable], runtime formatters write the private fields
    /// below by their own names, so renaming or retyping a field changes the serialized form even
    /// when the public properties look unchanged.
    /// </summary>
    [Serializable]
    public class KD_GetMsgnoteRecordInfo
    {
        /// <summary>
        /// Nullable, so an unset company id is null here, unlike KD_GetTeamNoInfo and
        /// KD_GetTonJiInfo, where companyid is a plain int that reads 0.
        /// </summary>
        private int? _companyid;
        private string _khqc;
        private string _teamno;
        private string _ownno;
        private string _cph;
        private string _platecolor;
        /// <summary>
        /// A nullable DateTime: null means no time was set, and reading Value while it is null
        /// throws InvalidOperationException, so check HasValue first.
        /// </summary>
        private DateTime? _time;
        private string _sendmessagename;
        private string _note;
        private string _msgtype;
        /// <summary>
        /// A plain int, so unlike most members here it cannot be null; a record whose io was never
        /// set reads 0, the same as one set to 0 on purpose.
        /// </summary>
        private int _io;
        private string _deviceid;
        private string _userid;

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

        public string khqc
        {
            get
            {
                return this._khqc;
            }
            set
            {
                this._khqc = value;
            }
        }

        public string TeamNo
        {
            get
            {
                return this._teamno;
            }
            set
            {
                this._teamno = value;
            }
        }

        public string OwnNo
        {
            get
            {
                return this._ownno;
            }
            set
            {
                this._ownno = value;
            }
        }

        public string Cph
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

        public string platecolor
        {
            get
            {
                return this._platecolor;
            }
            set
            {
                this._platecolor = value;
            }
        }

        public DateTime? Time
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

        public string sendmessagename
        {
            get
            {
                return this._sendmessagename;
            }
            set
            {
                this._sendmessagename = value;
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

        public string msgtype
        {
            get
            {
                return this._msgtype;
            }
            set
            {
                this._msgtype = value;
            }
        }

        public int io
        {
            get
            {
                return this._io;
            }
            set
            {
                this._io = value;
            }
        }

        public string Deviceid
        {
            get
            {
                return this._deviceid;
            }
            set
            {
                this._deviceid = value;
            }
        }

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
    }
}
