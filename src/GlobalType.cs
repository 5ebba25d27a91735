/// <summary>
/// 结合数据库和客户端的类型枚举类，
/// </summary>
public enum GlobalType
{
	/// <summary>
	/// Values are the IDs the database and client share, so changing one breaks the match with
	/// stored and server data. Buildings use 10000xxx; some numbers in the run are unused.
	/// </summary>
	Castle = 10000001,//城堡
	Goldmine = 10000002,//金矿
	Residence = 10000003,//住宅
	Warehouse = 10000004,//仓库
	Forgingshop = 10000005,//锻造所
	HeroTavern = 10000006,//酒馆
	Barracks = 10000008,//兵营 人族
	Orcbarracks = 10000009,//兽族兵营
	ElfTreeHouse = 10000010,//精灵树房
	TrainingInstitute = 10000011,//训练所
    Knowledgetrees = 10000013,//知识树
    HeroAltar = 10000014,//英雄祭坛
	GemFactory = 10000015,//水晶宝石工坊
	Arena = 10000016,//竞技场
	ArtFact = 10000017,//神器工坊
    ExpeditionCamp = 10000018,//远征营地
    Warmill = 10000019,//战争磨坊
    AllianceTown = 10000020,//联盟城镇
    AncientBattleG = 10000021,//古战场大门
	MysteryLand = 10000022,//秘境
	Farm = 10000023, // 农场（新版）
	Cage = 10000024,// 牢房

	/// <summary>
	/// Decorations and defences use the 10100xxx range, apart from the 10000xxx buildings above.
	/// </summary>
	Road1 = 10100001,//道路1
	Road2 = 10100002,//道路2 
	parterre1 = 10100003,//花坛1
	parterre2 = 10100004,//花坛2
	fountain = 10100005,//喷泉
	citywall = 10100006,//城墙
	turret = 10100007,//箭塔
	Mgcbook = 10100008,//法术典籍
	crystal = 10100009,//水晶
	mushroom = 10100010,//蘑菇
	streetlamp = 10100011,//路灯
	elfpavilion = 10100012,//精灵亭
	totem = 10100013,//图腾 
    mgctree = 10100014,//神树
    magicgate = 10100016,//法师门

    //科技
    WhiteTiger = 20000001,//猛虎

    #region 核心系统物品ID（仅当历史原因无法实现成就系统时使用）
    /// <summary>
    /// Item IDs use the 50000xxx range.
    /// </summary>
    StaminaItem = 50000003,
	BeerItem = 50000004,
	InstanceResetItem = 50000006,// 讨伐镇守者重置次数道具
	GoldItem = 50000007,
    EXItem = 50000022,
    #endregion

    #region 货币
    /// <summary>
    /// Currencies use 98000xxx. SuoNa is listed here but carries an item-range ID.
    /// </summary>
    Gold = 98000001, // 金币
	Mojo = 98000002, // 水晶
    BindMojo = 98000003,//绑定水晶
	Stamina = 98000004, // 体力
    PlayerXP = 98000005,//玩家经验
	HeroXP = 98000006,//英雄经验 
    Population = 98000007, // 人口
    ArenaScore = 98000009,//竞技场荣誉分
	GemDust = 98000012,//宝石粉末
    SuoNa = 50000047,//唢呐令
    GlyphStone = 98000013,//符文石
    AllianceCoin = 98000014,//联盟货币
    AllianceHonor = 98000015,//联盟荣誉
    CrusadeCoin = 98000016,//联盟远征玩家货币
    #endregion
}
