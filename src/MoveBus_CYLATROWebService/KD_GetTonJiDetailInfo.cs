/*
 * Holds one detail row as a [Serializable] object whose properties each read and write one private
 * field. It mixes plain and nullable value types: companyid and LogOut always hold a number, 0
 * when unset, while Locate, VehId, ExistsData and sysTime can be null.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTonJiDetailInfo
    {
        private string _userid;
        private int _companyid;
        private string _companyname;
        private string _teamno;
        private string _cph;
        private string _platecolor;
        private string _deviceid;
        private string _ipaddress;
        private string _linename;
        /// <summary>
        /// A plain int, so an unset LogOut reads 0 and cannot be told apart from an explicit 0.
        /// </summary>
        private int _logout;
        /// <summary>
        /// A nullable bool has three states, true, false and null for not set; a test such as
        /// Locate == true treats null as false, while reading .Value on null throws.
        /// </summary>
        private bool? _locate;
        /// <summary>
        /// Nullable here, while KD_GetvehicleInfo and KD_GetTpVehDataRecordInfo declare VehId as a
        /// plain int, so copying from this class into those needs a rule for null.
        /// </summary>
        private int? _vehid;
        /// <summary>
        /// A nullable int; null and 0 stay distinct, and nothing here restricts the value to any
        /// range.
        /// </summary>
        private int? _existsdata;
        /// <summary>
        /// A nullable time exposed as sysTime, with a lowercase s, unlike the Time property of the
        /// record classes, so code that reads both must use each name as written.
        /// </summary>
        private DateTime? _systime;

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

        public string IpAddress
        {
            get
            {
                return this._ipaddress;
            }
            set
            {
                this._ipaddress = value;
            }
        }

        public string lineName
        {
            get
            {
                return this._linename;
            }
            set
            {
                this._linename = value;
            }
        }

        public int LogOut
        {
            get
            {
                return this._logout;
            }
            set
            {
                this._logout = value;
            }
        }

        public bool? Locate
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

        public int? VehId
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

        public int? ExistsData
        {
            get
            {
                return this._existsdata;
            }
            set
            {
                this._existsdata = value;
            }
        }

        public DateTime? sysTime
        {
            get
            {
                return this._systime;
            }
            set
            {
                this._systime = value;
            }
        }
    }
}
