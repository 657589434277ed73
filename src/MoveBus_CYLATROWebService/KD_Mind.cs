/*
 * Holds one entry of Id, Repair, Makeusername, Mind, Dotime and Chaozuo as a [Serializable] object
 * whose properties each store and return one private field.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_Mind
    {
        /// <summary>
        /// Id is a plain int, so an unset entry reads 0, while Repair below is nullable and reads
        /// null.
        /// </summary>
        private int _id;
        private int? _repair;
        private string _makeusername;
        /// <summary>
        /// The text is held as given; no length limit or trimming is applied here.
        /// </summary>
        private string _mind;
        /// <summary>
        /// Dotime is nullable, and reading .Value while it is null throws
        /// InvalidOperationException, so check HasValue first.
        /// </summary>
        private DateTime? _dotime;
        private string _chaozuo;

        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public int? Repair
        {
            get
            {
                return this._repair;
            }
            set
            {
                this._repair = value;
            }
        }

        public string Makeusername
        {
            get
            {
                return this._makeusername;
            }
            set
            {
                this._makeusername = value;
            }
        }

        public string Mind
        {
            get
            {
                return this._mind;
            }
            set
            {
                this._mind = value;
            }
        }

        public DateTime? Dotime
        {
            get
            {
                return this._dotime;
            }
            set
            {
                this._dotime = value;
            }
        }

        public string Chaozuo
        {
            get
            {
                return this._chaozuo;
            }
            set
            {
                this._chaozuo = value;
            }
        }
    }
}
