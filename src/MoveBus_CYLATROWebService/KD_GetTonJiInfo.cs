/*
 * Holds counts for one company as a [Serializable] object: a company id and name, a user id and a
 * set of nullable counts, each behind a property that stores and returns its value unchanged. The
 * counts are independent fields; nothing here adds them up or checks that any one stays within
 * VCount.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTonJiInfo
    {
        /// <summary>
        /// A plain int, so this id reads 0 when unset, while the counts below are nullable.
        /// </summary>
        private int _companyid;
        private string _companyname;
        /// <summary>
        /// In a nullable count, null means the value was not supplied and 0 means a supplied count
        /// of zero; when summing across records, decide how to treat null, since adding null to an
        /// int? gives null.
        /// </summary>
        private int? _vcount;
        private int? _alarm;
        private int? _alarmresult;
        private int? _sms;
        private int? _onlinev;
        private int? _locatev;
        private string _userid;
        private int? _stopv;
        /// <summary>
        /// Like the other counts, NoData is stored as given, with no tie to VCount or StopV.
        /// </summary>
        private int? _nodata;

        public int companyid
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

        public int? VCount
        {
            get
            {
                return this._vcount;
            }
            set
            {
                this._vcount = value;
            }
        }

        public int? Alarm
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

        public int? AlarmResult
        {
            get
            {
                return this._alarmresult;
            }
            set
            {
                this._alarmresult = value;
            }
        }

        public int? SMS
        {
            get
            {
                return this._sms;
            }
            set
            {
                this._sms = value;
            }
        }

        public int? OnLineV
        {
            get
            {
                return this._onlinev;
            }
            set
            {
                this._onlinev = value;
            }
        }

        public int? LocateV
        {
            get
            {
                return this._locatev;
            }
            set
            {
                this._locatev = value;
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

        public int? StopV
        {
            get
            {
                return this._stopv;
            }
            set
            {
                this._stopv = value;
            }
        }

        public int? NoData
        {
            get
            {
                return this._nodata;
            }
            set
            {
                this._nodata = value;
            }
        }
    }
}
