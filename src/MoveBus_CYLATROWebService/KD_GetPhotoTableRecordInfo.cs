/*
 * Carries one photo record as a [Serializable] set of private fields, each exposed through a
 * property that stores and returns the value unchanged; the image bytes travel in the same object
 * as the identifying text fields.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetPhotoTableRecordInfo
    {
        /// <summary>
        /// Nullable here, so copying it into a plain-int companyid such as the one in
        /// KD_GetTonJiInfo needs a null check, because .Value throws when it is null.
        /// </summary>
        private int? _companyid;
        private string _khqc;
        private string _teamno;
        private string _ownno;
        private string _cph;
        private string _platecolor;
        /// <summary>
        /// Nullable, so null marks a record with no time, distinct from any real date.
        /// </summary>
        private DateTime? _time;
        private string _v_ipaddress;
        /// <summary>
        /// The getter hands back the same array reference the setter received, not a copy, so
        /// changing the bytes through any holder of that array changes this record's image too.
        /// </summary>
        private byte[] _image;
        /// <summary>
        /// A nullable int; null means no ss value was given, which stays distinct from 0.
        /// </summary>
        private int? _ss;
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

        public string v_ipaddress
        {
            get
            {
                return this._v_ipaddress;
            }
            set
            {
                this._v_ipaddress = value;
            }
        }

        public byte[] image
        {
            get
            {
                return this._image;
            }
            // The reference is stored as passed, including null; nothing checks the length or
            // content of the bytes.
            set
            {
                this._image = value;
            }
        }

        public int? ss
        {
            get
            {
                return this._ss;
            }
            set
            {
                this._ss = value;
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
