/*
 * Holds one alarm detail row as a [Serializable] object: identity strings, a time, a position,
 * Velocity and limited, and a second time, each in its own private field behind a pass-through
 * property. Every value-type member here is nullable, so any number or time can be absent rather
 * than zero.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTonJiDetailAlarmInfo
    {
        private string _userid;
        private int? _companyid;
        private string _companyname;
        private string _teamno;
        private string _cph;
        private string _platecolor;
        private DateTime? _time;
        private string _note;
        /// <summary>
        /// Longitude and latitude are decimal?, so coordinates keep exact decimal digits as given
        /// and can be null independently; one may be set while the other is null.
        /// </summary>
        private decimal? _longitude;
        private decimal? _latitude;
        /// <summary>
        /// Velocity and limited are separate nullable ints; nothing here compares them, so any
        /// relation between the two is left to the code that fills or reads them.
        /// </summary>
        private int? _velocity;
        private int? _limited;
        /// <summary>
        /// A second, independent nullable time; nothing in this class links it to _time, so it may
        /// be null, earlier or later with no check.
        /// </summary>
        private DateTime? _disposealarmtime;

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

        public string CompanyName
        {
            get
            {
                return this._companyname;
            }
            set
            {
                this._companyname = value;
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

        /// <summary>
        /// Spelled Note with a capital N, unlike the note property of KD_GetMsgnoteRecordInfo and
        /// KD_GetTonJiAlarmTypeInfo; C# names are case-sensitive, so code that copies values by
        /// name must use each spelling as written.
        /// </summary>
        public string Note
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

        public decimal? Longitude
        {
            get
            {
                return this._longitude;
            }
            set
            {
                this._longitude = value;
            }
        }

        public decimal? Latitude
        {
            get
            {
                return this._latitude;
            }
            set
            {
                this._latitude = value;
            }
        }

        public int? Velocity
        {
            get
            {
                return this._velocity;
            }
            set
            {
                this._velocity = value;
            }
        }

        public int? limited
        {
            get
            {
                return this._limited;
            }
            set
            {
                this._limited = value;
            }
        }

        public DateTime? DisposeAlarmTime
        {
            get
            {
                return this._disposealarmtime;
            }
            set
            {
                this._disposealarmtime = value;
            }
        }
    }
}
