/*
 * Pairs a user id, a plain-int company id, a team number and a nullable Num in one [Serializable]
 * object with pass-through properties.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTonJiTeamNoInfo
    {
        private string _userid;
        private int _companyid;
        private string _teamno;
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

        /// <summary>
        /// Spelled teamno in lowercase, unlike the TeamNo property of the other classes; since C#
        /// names are case-sensitive, code reading both must use each spelling.
        /// </summary>
        public string teamno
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
