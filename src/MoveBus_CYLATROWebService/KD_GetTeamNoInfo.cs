/*
 * Pairs a TeamNo string with a company id in a [Serializable] object; companyid is a plain int
 * here, so when it is unset it reads 0 rather than null.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_GetTeamNoInfo
    {
        private string _teamno;
        private int _companyid;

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
    }
}
