/*
 * Holds one entry that combines VehId, identity strings, client and plat values and three
 * auto-properties in a [Serializable] object. Each explicit property reads and writes one private
 * field with no checks, and the auto-properties keep their values in implicit storage.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetvehicleInfo
    {
        /// <summary>
        /// VehId is a plain int here, so an unset entry reads 0; KD_GetTonJiDetailInfo keeps its
        /// VehId as int? instead.
        /// </summary>
        private int _vehid;
        private string _cph;
        private string _ipaddress;
        private string _teamno;
        /// <summary>
        /// LineId is a string, so it is kept as text, with no numeric parsing here.
        /// </summary>
        private string _lineid;
        /// <summary>
        /// client is nullable while plat is a plain int, so an unset client reads null but an unset
        /// plat reads 0.
        /// </summary>
        private int? _client;
        private string _khqc;
        private string _companylong;
        /// <summary>
        /// userid is a string here, while KD_Get_HisQueryLogRecordInfo declares it as int?.
        /// </summary>
        private string _userid;
        private int _plat;
        private string _platecolor;

        /// <summary>
        /// divers, Deviceid and cameraTotal are auto-properties whose values live in implicit
        /// fields, not the underscore fields below; divers and Deviceid read null and cameraTotal
        /// reads 0 until set.
        /// </summary>
        public string divers { get; set; }

        public string Deviceid { get; set; }

        public int cameraTotal { get; set; }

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

        public string LineId
        {
            get
            {
                return this._lineid;
            }
            set
            {
                this._lineid = value;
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

        public int? client
        {
            get
            {
                return this._client;
            }
            set
            {
                this._client = value;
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

        public string CompanyLong
        {
            get
            {
                return this._companylong;
            }
            set
            {
                this._companylong = value;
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

        public int plat
        {
            get
            {
                return this._plat;
            }
            set
            {
                this._plat = value;
            }
        }
    }
}
