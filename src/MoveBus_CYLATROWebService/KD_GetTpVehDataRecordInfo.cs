/*
 * Holds one position record for a device as a [Serializable] object that combines identity
 * strings, a time, position data and a few extra values. Most members are explicit private fields
 * behind pass-through properties; cameraTotal, simNo, Dname and Dphone are auto-properties with
 * implicit storage. Because most position members are plain value types, an unfilled record reads
 * Time as DateTime.MinValue, Longitude and Latitude as 0, Locate as false and Alarm as 0, while
 * signal and satelliteLen can be null.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTpVehDataRecordInfo
    {
        private int? _companyid;
        private string _khqc;
        private string _teamno;
        private string _ownno;
        private string _cph;
        private string _platecolor;
        private string _deviceid;
        /// <summary>
        /// Not nullable, unlike the Time of the other record classes; an unset record reads
        /// DateTime.MinValue (0001-01-01 00:00:00), so comparing against that value is the only way
        /// to spot a missing time.
        /// </summary>
        private DateTime _time;
        /// <summary>
        /// decimal rather than decimal?, so an unset coordinate reads 0, and a point at 0,0 cannot
        /// be told apart from a record with no position set.
        /// </summary>
        private decimal _longitude;
        private decimal _latitude;
        private int _velocity;
        /// <summary>
        /// A plain bool that defaults to false, so an unset record looks the same as one explicitly
        /// set to false.
        /// </summary>
        private bool _locate;
        private int _alarm;
        /// <summary>
        /// Apart from companyid, signal and satelliteLen are the only numeric members here that are
        /// nullable, so they are the only numbers that can report absence instead of 0.
        /// </summary>
        private int? _signal;
        private int? _satellitelen;
        /// <summary>
        /// Angle is a plain int with no range check; the setter stores any value, negative or
        /// large, as given.
        /// </summary>
        private int _angle;
        private int _vehid;
        private string _userid;

        /// <summary>
        /// An auto-property: its value lives in an implicit field, not in one of the underscore
        /// fields above, and reads 0 until set.
        /// </summary>
        public int cameraTotal { get; set; }

        public string simNo { get; set; }

        public string Dname { get; set; }

        public string Dphone { get; set; }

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

        public DateTime Time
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

        public decimal Longitude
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

        public decimal Latitude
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

        public int Velocity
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

        public bool Locate
        {
            get
            {
                return this._locate;
            }
            set
            {
                this._locate = value;
            }
        }

        public int Alarm
        {
            get
            {
                return this._alarm;
            }
            set
            {
                this._alarm = value;
            }
        }

        public int? signal
        {
            get
            {
                return this._signal;
            }
            set
            {
                this._signal = value;
            }
        }

        public int? satelliteLen
        {
            get
            {
                return this._satellitelen;
            }
            set
            {
                this._satellitelen = value;
            }
        }

        public int Angle
        {
            get
            {
                return this._angle;
            }
            set
            {
                this._angle = value;
            }
        }

        public int VehId
        {
            get
            {
                return this._vehid;
            }
            set
            {
                this._vehid = value;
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
