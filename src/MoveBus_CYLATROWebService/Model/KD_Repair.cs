/*
 * Maps one row of the repair table with one property per column: mostly strings, plus nullable
 * DateTime and int where the column may be NULL. Several time-like values, such as yuyueSJ,
 * wanchengSJ and paidanSJ, are kept as strings, so nothing here parses or checks them as dates.
 */
using System;

namespace MoveBus.Model
{
    /// <summary>
    /// 报修单（表 repair）
    /// </summary>
    public class KD_Repair
    {
        public int id { get; set; }
        public string repairer { get; set; }
        /// <summary>
        /// RepairTests expect AddRepairInfo to fill this from faultType and callstop from
        /// repairSiteType plus repairSite.
        /// </summary>
        public string type { get; set; }
        public DateTime? repairTime { get; set; }
        /// <summary>
        /// RepairTests expect AddRepairInfo to store the carPlateNumber here.
        /// </summary>
        public string lineid { get; set; }
        public string ownno { get; set; }
        /// <summary>
        /// RepairTests expect 17 after AddRepairInfo, 21 after AddStageReplyInfo, 9 after
        /// SetRepairCompleted, 1 after SetRepairIncompleted and 10 after SetCompletedRepairs.
        /// </summary>
        public int? State { get; set; }
        public string xianxiang { get; set; }
        /// <summary>
        /// Holds the faultDescription sent to AddRepairInfo; RepairTests check this after an
        /// update.
        /// </summary>
        public string Remarks { get; set; }
        public string Description { get; set; }
        public string linkman { get; set; }
        public string linkpho { get; set; }
        public string callstop { get; set; }
        /// <summary>
        /// SetRepairIncompleted clears this and xiuliren (NULL or empty) when it sets State to 1.
        /// </summary>
        public string jiedanren { get; set; }
        public string xiuliren { get; set; }
        public DateTime? zjtime { get; set; }
        public DateTime? wctime { get; set; }
        public string yingpancj { get; set; }
        public int? SIMcard { get; set; }
        public int? Cuiban { get; set; }
        public int? RWDamage { get; set; }
        public int? Replacement { get; set; }
        public string photoname { get; set; }
        /// <summary>
        /// YSIM receives oldSimNum and NSIM receives newSimNum from SetRepairCompleted.
        /// </summary>
        public string YSIM { get; set; }
        public string NSIM { get; set; }
        public string xinxiRemark { get; set; }
        public string zhongduanleixing { get; set; }
        public string kahao { get; set; }
        public string zhongduanhao { get; set; }
        public int? zhichuli { get; set; }
        public string kaLX { get; set; }
        public string xianluMC { get; set; }
        public string cheliangLX { get; set; }
        public string fzx { get; set; }
        public string gs { get; set; }
        public string fuheMS { get; set; }
        public string guiji { get; set; }
        public string yuyueSJ { get; set; }
        public string daodaSJ { get; set; }
        /// <summary>
        /// After SetCompletedRepairs this holds a label, the completion time to the second and the
        /// content, separated by a comma.
        /// </summary>
        public string chuliYJ { get; set; }
        /// <summary>
        /// SetRepairCompleted writes repairDesc here with a number prefix, for example 1、 followed
        /// by the text.
        /// </summary>
        public string weixiuMS { get; set; }
        public string zhudianMS { get; set; }
        public string zdAnZhuangTime { get; set; }
        public string wubao { get; set; }
        public int? weixiuCishu { get; set; }
        public string xietiaoren { get; set; }
        public string XTRdianhua { get; set; }
        public string shibaiMS { get; set; }
        public string quxianR { get; set; }
        public string quxianDH { get; set; }
        public string dailidian { get; set; }
        public int? yjWeiXiu { get; set; }
        public string guobao { get; set; }
        public string ZXmark { get; set; }
        public string weixiuID { get; set; }
        /// <summary>
        /// Each AddStageReplyInfo call appends its content with the next number, and jdHFno keeps
        /// the count: two replies give 1、… 2、… and jdHFno 2.
        /// </summary>
        public string jdHF { get; set; }
        public int? jdHFno { get; set; }
        public string jiaochaWX { get; set; }
        public string chedan { get; set; }
        public string wanchengSJ { get; set; }
        public DateTime? daiqueren { get; set; }
        public string zcl { get; set; }
        public string paidanSJ { get; set; }
        public string zhuanjiaoSJ { get; set; }
        public string xlrCompany { get; set; }
        public string bxfl { get; set; }
        public string yiweixiuuser { get; set; }
        public string jryjweixiusj { get; set; }
        public string yjwxjg { get; set; }
        public string yjwxbj { get; set; }
        public string yjgzxs { get; set; }
        public string ghbjqd { get; set; }
        public string kgy { get; set; }
        public string fcsj { get; set; }
        public string fhsj { get; set; }
        public string urgency { get; set; }
        public DateTime? saleCompleteDate { get; set; }
        public string photoname2 { get; set; }
        public string photoname3 { get; set; }
        /// <summary>
        /// repairResult receives repairRemark and overXLR receives the userName from
        /// SetRepairCompleted.
        /// </summary>
        public string repairResult { get; set; }
        public string overXLR { get; set; }
        public string orderno { get; set; }
        public string seNumber { get; set; }
        public string repRes { get; set; }
        /// <summary>
        /// GetRepairInfo given a lastUpdateTime returns only orders whose value here is later than
        /// it.
        /// </summary>
        public DateTime? lastUpdateTime { get; set; }
    }
}
