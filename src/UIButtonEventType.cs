/*
 * Declares one enum in the ETHotfix namespace that names eighty button actions, each pinned to an
 * explicit int value so callers can store, pass or switch on the number rather than the name.
 */
namespace ETHotfix
{
/// <summary>
/// Button action IDs used to dispatch clicks. Values are explicit and contiguous from 0 to 79; keep
/// each number fixed when adding or renaming members, since handlers may key on the integer value.
/// </summary>
public enum UIButtonEventType
	{
        /// <summary>
        /// Value 0 is also the enum's default, so an unassigned UIButtonEventType field or
        /// default(UIButtonEventType) reads as this member.
        /// </summary>
        zhujueshuxingxiangqing = 0,
		zhujueshengji = 1,
		genghuanwuqi = 2,
		wuqileixingqieye = 3,
		wuqipinzhishaixuan = 4,
		wuqishengji = 5,
		wuqizhuangbei = 6,
		wuqifenjie = 7,
		lingjianhuoqu = 8,
		waibuduiyoushengji = 9,
		duiyouxiangqing = 10,
		xiangqingduiyoushengji = 11,
		duiyoushuxingxiangqing = 12,
		duiyoutouxiangshangxiazhen = 13,
		jiasuzhiliao = 14,
		chengjiu = 15,
		qiandao = 16,
		chaopiaojiahao = 17,
		huangjinjiahao = 18,
		shezhi = 19,
		kaishi = 20,
		yijiesuozhangjietubiao = 21,
		keshiwanzhangjietubiao = 22,
		zhanghaodengji = 23,
		chengjiulingjiang = 24,
		qiandaolingjiang = 25,
		yinyuekaiguan = 26,
		yinxiaokaiguan = 27,
		huazhidi = 28,
		huazhizhong = 29,
		huazhigao = 30,
		yuyan = 31,
		zhongwenjianti = 32,
		zhongwenfanti = 33,
		english = 34,
		yijiesuoguanqia = 35,
		shiwanguanqia = 36,
		guanggaohuangjin = 37,
		guanggaobaoxiang = 38,
		huangjinbaoxiang = 39,
		dingjibaoxiang = 40,
		chaopiaoshouyidi = 41,
		chaopiaoshouyizhong = 42,
		chaopiaoshouyigao = 43,
		huangjinzailaiyici = 44,
		dingjizailaiyici = 45,
		zanting = 46,
		zhenwangduiyoutouxiang = 47,
		zantingjixu = 48,
		zantingzhujiemian = 49,
		zhujuehuangjinfuhuo = 50,
		zhujueguanggaofuhuo = 51,
		duiyouhuangjinfuhuo = 52,
		duiyouguanggaofuhuo = 53,
		xiayiguan = 54,
		jiesuanshuangbei = 55,
		shengjizhujuetiaozhuan = 56,
		shengjiduiyoutiaozhuan = 57,
		qianwangshangdiantiaozhuan = 58,
		shengjiwuqitiaozhuan = 59,
		/// <summary>
		/// Renaming any member, here or above, keeps its number but changes what ToString returns
		/// and what Enum.Parse accepts.
		/// </summary>
		lvUprandomProperty = 60,
        trygun = 61,
        junxuguanjujue = 62,
        junxuguanlingqu = 63,
        suijibaoxiangjujue = 64,
        suijibaoxianglingqu = 65,
        juese = 66,
        duiyou = 67,
        zhanyi = 68,
        shangdian = 69,
        offlinereward = 70,
        offlinerewardad=71,//离线奖励广告
        zhangchejiesuanshuangbei=72,
        buy_diamond = 73,
        buy_gold = 74,
        CultureJump_RoseCharacter = 75,
        CultureJump_RoseTeamer = 76,
        CultureJump_RoseStore = 77,
        CultureJump_RoseGun = 78,
        /// <summary>
        /// 79 is the highest named value; casting a larger int such as 80 still yields a
        /// UIButtonEventType, but Enum.IsDefined reports false for it.
        /// </summary>
        CultureJump_TryGun = 79,

    }		 
}
