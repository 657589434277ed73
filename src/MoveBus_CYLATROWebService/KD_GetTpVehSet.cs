/*
 * Holds one record for a device as a [Serializable] object: identity strings, numeric values pl1
 * through xs2 and two trailing nullable values, each in a private field behind a property with no
 * checks. The numeric members mix nullable and plain ints, so some values can be absent while
 * others always hold a number, 0 when unset.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTpVehSet
    {
        /// <summary>
        /// Held as a plain string; nothing here parses it or checks its format.
        /// </summary>
        private string _ipaddress;
        private int? _companyid;
        private string _khqc;
        private string _teamno;
        private string _ownno;
        private string _cph;
        private string _platecolor;
        private string _deviceid;
        /// <summary>
        /// Decph is a separate string from _cph; nothing here keeps the two in step.
        /// </summary>
        private string _decph;
        /// <summary>
        /// pl1 is nullable while its neighbour pl2 is a plain int, so an unset pl1 reads null but
        /// an unset pl2 reads 0; code that treats the pair alike has to handle both cases.
        /// </summary>
        private int? _pl1;
        private int _pl2;
        /// <summary>
        /// jx1 through xs2 are plain ints: each unset value reads 0, and nothing checks how a 1
        /// value relates to its 2 value.
        /// </summary>
        private int _jx1;
        private int _jx2;
        private int _yx1;
        private int _yx2;
        private int _xs1;
        private int _xs2;
        /// <summary>
        /// NightLimite_per and Default_InterVal are nullable, so null marks a value left
        /// unspecified, distinct from 0; code that refers to them must use their public names
        /// exactly as written.
        /// </summary>
        private int? _nightlimite_per;
        private int? _default_interval;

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

        /// <summary>
        /// Nullable here, as in the record classes, but a plain int in KD_GetTeamNoInfo and
        /// KD_GetTonJiInfo, so moving a value into those needs a null rule.
        /// </summary>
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

        public string Decph
        {
            get
            {
                return this._decph;
            }
            set
            {
                this._decph = value;
            }
        }

        public int? pl1
        {
            get
            {
                return this._pl1;
            }
            set
            {
                this._pl1 = value;
            }
        }

        public int pl2
        {
            get
            {
                return this._pl2;
            }
            set
            {
                this._pl2 = value;
            }
        }

        public int jx1
        {
            get
            {
                return this._jx1;
            }
            set
            {
                this._jx1 = value;
            }
        }

        public int jx2
        {
            get
            {
                return this._jx2;
            }
            set
            {
                this._jx2 = value;
            }
        }

        public int yx1
        {
            get
            {
                return this._yx1;
            }
            set
            {
                this._yx1 = value;
            }
        }

        public int yx2
        {
            get
            {
                return this._yx2;
            }
            set
            {
                this._yx2 = value;
            }
        }

        public int xs1
        {
            get
            {
                return this._xs1;
            }
            set
            {
                this._xs1 = value;
            }
        }

        public int xs2
        {
            get
            {
                return this._xs2;
            }
            set
            {
                this._xs2 = value;
            }
        }

        public int? NightLimite_per
        {
            get
            {
                return this._nightlimite_per;
            }
            set
            {
                this._nightlimite_per = value;
            }
        }

        public int? Default_InterVal
        {
            get
            {
                return this._default_interval;
            }
            set
            {
                this._default_interval = value;
            }
        }
    }
}
