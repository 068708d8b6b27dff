namespace Game.Const
{
	/// <summary>
	/// Values are compile-time constants, so any other assembly that reads them keeps the old
	/// number until it is rebuilt. Numbering is not contiguous (39 and 158 are never assigned), so
	/// don't size arrays or loops from the highest value.
	/// </summary>
	public class ItemScriptTypeConst
	{
		/// <summary>
		/// Zero is also the value of any int field that was never assigned, so an unset script type
		/// reads as DEAULT.
		/// </summary>
		public const int DEAULT = 0;

		//角色
		public const int CHARACTER = 1;
		//写字板
		public const int PAINT_BOARD = 2;
		//刷子
		public const int BRUSH = 3;
		//板刷
		public const int BOARD_ERASER = 4;
		//太阳
		public const int SUN = 5;
		//星星
		public const int STAR = 6;
		//容器
		public const int CONTAINER = 7;
		//拉门
		public const int SLIDING_DOOR = 8;
		//染发膏
		public const int HAIR_DYE = 9;
		//美发机
		public const int HAIR_DRESSING_MACHINE = 10;
		//剃须刀
		public const int RAZOR = 11;
		//相机
		public const int CAMERA = 12;
		//相片
		public const int PHOTO = 13;
		//衣服
		public const int CLOTHING = 14;
		//鞋子
		public const int SHOES = 15;
		//冰淇淋
		public const int ICE_CREAM = 16;
		//洗衣机
		public const int CLOTHING_MACHINE = 17;
		//洗车2号
		public const int CAR_BRUSH = 18;
		//烘干机
		public const int DRYER = 19;
		//推拉柜子
		public const int PUSH_PULL_CABINET = 20;
		//风扇
		public const int FAN = 21;
		//水管
		public const int WATER_PIPE = 22;
		//儿童玩具机
		public const int KIDDIE_RIDE = 23;
		//小车
		public const int CAR = 24;
		//轮胎
		public const int TYRE = 25;
		//洗车3号
		public const int CAR_SPARY = 26;
		//升降平台
		public const int LIFT = 27;
		//烤肉机
		public const int GRILL = 28;
		//爆米花桶
		public const int POPCORN_CUP = 29;
		//食物
		public const int FOOD = 30;
		//包装机
		public const int PACKER = 31;
		//包装纸箱
		public const int PACKING_BOX = 32;
		//扭蛋机
		public const int GASHAPON_MACHINE = 33;
		//扭蛋
		public const int GASHAPON = 34;
		//气球
		public const int POPPER = 35;
		//杯子
		public const int CUP = 36;
		//饮用机
		public const int WATER_DISPENSER = 37;
		//造物机
		public const int CREATE_ITEM_MACHINE = 38;
		//水
		public const int WATER = 40;
		//冰柜
		public const int REFRIGERATOR = 41;
		//宝箱钥匙
		public const int TREASURE_KEY = 42;
		//宝箱拉锁
		public const int TREASURE_KEY_BOX = 43;
		//宝箱
		public const int TREASURE = 44;
		//冲浪板
		public const int SURFBOARD = 45;
		//剪刀
		public const int SCISSOR = 46;
		//窗帘
		public const int CURTAIN = 47;
		//窗帘绳索
		public const int CURTAIN_ROPE = 48;
		//垃圾桶
		public const int TRASHCAN = 49;
		//上蜡机
		public const int WAXING_MACHINE = 50;
		//拖车
		public const int DRAG_MODEL = 51;
		//取款机
		public const int ATM = 52;
		//首饰盒
		public const int JEWELRY_HOLDER = 53;
		//身份识别台
		public const int ID_PLATFORM = 54;
		//马桶
		public const int CLOSESTOOL = 55;
		//小烤箱
		public const int OVEN = 56;
		//雨伞
		public const int UMBRELLA = 57;
		//水龙头
		public const int FAUCET = 58;
		//面包炉
		public const int BREAD_MAKER = 59;
		//钓猫机
		public const int CAT_MACHINE = 60;
		//纸巾盒
		public const int TISSUE_BOX = 61;
		//行李箱
		public const int SUITCASE = 62;
		//姜饼人机
		public const int SLOT_MACHINE = 63;
		//花洒头
		public const int SHOWER_NOZZLE = 64;
		//自动贩卖机
		public const int VENDING_MACHINE = 65;
		//自动贩卖机的推拉箱
		public const int VENDING_MACHINE_BOX = 66;
		//面部拉提机
		public const int FACE_LIFT_MACHINE = 67;
		//面部拉提机床
		public const int FACE_LIFT_MACHINE_BED = 68;
		//面部拉提灯光
		public const int FACE_LIFT_LIGHT = 69;
		//婴儿的震动器
		public const int VIBRATOR = 70;
		//验证码机1号
		public const int SCANNER = 71;
		//验证码机2号
		public const int SCANNER_DISPLAYER = 72;
		//电梯
		public const int ELEVATOR = 73;
		//开关帘子B
		public const int CURTAIN_B = 74;
		//时钟A
		public const int CLOCK_A = 75;
		//台灯
		public const int LAMP = 76;
		//限制安装的一次性开关
		public const int CLICK_CHANGER = 77;
		//特效使用类型（吹泡泡）
		public const int EFFECT = 78;
		//点击展示
		public const int CLICK_SHOW = 79;
		//刷牙
		public const int TOOTH_BRUSH = 80;
		//钓猫机推拉箱
		public const int CAT_MACHINE_BOX = 81;
		//燃气灶
		public const int GAS_STOVE = 82;
		//风铃
		public const int WIND_BELL = 83;
		//彩色电视机
		public const int TV = 84;
		//能够切换的交互器
		public const int CLICK_ANIM_CHANGER = 85;
		//能够放歌的音响设备
		public const int SPEAKER = 86;
		//彩色电视机2号
		public const int TVB = 87;
		//吹风机
		public const int HAIR_DRYER = 88;
		//水杯
		public const int WATER_BOTTLE = 89;
		//修车工具箱
		public const int CAR_TOOL = 90;
		//加热火炉
		public const int BURN = 91;
		//洗碗机
		public const int DISH_WASHER = 92;
		//饮料机
		public const int BEVERAGE = 93;
		//体外除颤仪
		public const int DEFIBRILLATORITEM = 94;
		//血库吊绳
		public const int ROPE = 95;
		//美容器械
		public const int BREATHING_MACHINE = 96;
		//排队机
		public const int QUEUING_MACHINE = 97;
		//患者卡片
		public const int NUMBER_CARD = 98;
		//呼叫机
		public const int CALL_NUMBER_MACHINE = 99;
		//一米八的测高仪
		public const int HEIGHT_MACHINE = 100;
		//复印机
		public const int COPYING_MACHINE = 101;
		//洗衣机
		public const int WASHING_MACHINE = 102;
		//造物机
		public const int ITEM_CREATOR = 103;
		//一级花盆
		public const int FLOWERPOT = 104;
		//浇水壶
		public const int WATERPOT = 105;
		//体外除颤仪得展示器
		public const int DEFIBRILLATOR_DISPLAYER = 106;
		//转动一周的可交互器物
		public const int ROTATE_ITEM = 107;
		//视力检测仪器的摄像头
		public const int EYE_MACHINE_DISPLAYER = 108;
		//视力检测仪器
		public const int EYE_MACHINE = 109;
		//视力检测仪器的推拉箱
		public const int EYE_MACHINE_BOX = 110;
		//体脂测量仪器
		public const int BODY_SCANNER = 111;
		//体脂测量仪器的显示器
		public const int BODY_SCANNER_DISPLAYER = 112;
		//牙科材料的特殊剪刀
		public const int TOOTH_TOOL = 113;
		//手持摄像头对准牙齿的机器
		public const int TOOTH_MACHINE_DISPLAYER = 114;
		//许愿机
		public const int SELECT_CREATE_ITEM = 115;
		//针管输液组
		public const int NEEDLE_TUBING = 116;
		//批量创建物体点击使用类型（保温箱床）
		public const int SIT_LIE_BED = 117;
		// 	体脂测量物体上发亮的屏幕
		public const int BODY_DATA_DISPLAYER = 118;
		// 听诊器——混合型
		public const int STETHOSCOPE = 119;
		// 体温计
		public const int THERMOOMETER = 120;
		// 可直接拖拽
		public const int TOUCH_MOVE = 121;
		// 包扎工具
		public const int BANDAGE = 122;
		// 婴儿
		public const int BABY = 123;
		// 接氧机
		public const int OXYGEN_MACHINE = 124;
		// 手术床本身
		public const int OPERATION_BED = 125;
		// 麻醉机
		public const int OPERATION_MACHINE = 126;
		// 手术仪器显示器
		public const int OPERATION_DISPLAYER = 127;
		// CT仪器
		public const int CT = 128;
		// CT床
		public const int CT_BED = 129;
		// 时钟电池
		public const int CLOCK_B = 130;
		// 有电脑的脚磨机器
		public const int DYNAMO = 131;
		// 电子标引出机
		public const int ELEMENT_CREATOR = 132;
		// 可以加电池的机器
		public const int ELECTRIC_MACHINE = 133;
		// 配药机
		public const int MEDICINE_MACHINE = 134;
		// 试管
		public const int TEST_TUBE = 135;
		// 试管的可吸附传送带
		public const int MEDICINE_CONVEYOR = 136;
		// 滑轮上可连点的绳子
		public const int LINK_ROPE = 137;
		// 包药机
		public const int MEDICINE_PACKER = 138;
		// 超市商店的结账机器
		public const int POS = 139;
		// 制卡机
		public const int B_MACHINE = 140;
		// 会员卡
		public const int CREDIT_CARD = 141;
		// 彩绘工具
		public const int PAINT_BRUSH = 142;
		// 制卡机显示器
		public const int B_MACHINE_DISPLAYER = 143;
		// 自动喂机
		public const int FEEDER = 144;
		// 咖啡壶
		public const int KETTLE = 145;
		// 营养土
		public const int MOUND = 146;
		// 可生长的植物
		public const int GROW_PLANT = 147;
		// 神奇喷壶
		public const int SPRINKER = 148;
		// 婴儿床
		public const int BABY_BED = 149;
		//泳圈
		public const int SWIM_RING = 150;
		//秋千
		public const int SWING = 151;
		//喷雾装置
		public const int FACE_SPRAY = 152;
		//救护车
		public const int AMBULANCE = 153;
		//救护车的箱子
		public const int AMBULANCE_CONTAINER = 154;
		//电话亭的电话
		public const int TELEPHONE_BOOTH_PHONE = 155;
		//担架
		public const int STRETCHER = 156;
		//摇摇马
		public const int RIDE = 157;
		//输液架
		public const int INFUSION_SUPPORT = 159;
		//输液袋，智能输液袋
		public const int INFUSION_BAG = 160;
		//输液接口
		public const int INFUSION_BRACELET = 161;
		//彩色的纸巾盒子，可以变动其中纸巾颜色
		public const int TISSUE_BOX_B = 162;
		//婴儿的连体衣服
		public const int BABY_CLOTHING = 163;
		//电梯的箱门和摄像头
		public const int ELEVATOR_BUTTON = 164;
		//听诊器的托盘
		public const int STETHOSCOPE_BOX = 165;
		//按钮开关，能够触发触发BUFF类型的脚本
		public const int ALERTOR = 166;
		//一号体温计盒子
		public const int THERMOOMETER_B = 167;
		//垃圾桶有动画
		public const int TRASHCAN_B = 168;
		//双门柜子
		public const int DOUBLE_DOOR_CABINET = 169;
		//消毒防护物品
		public const int FACE_MASK = 170;
		//眼科检查工具
		public const int EYE_TEST_TOOL = 171;
		// 手术灯--有两个动画
		public const int OPERATION_LAMP = 172;
		//手术心电图屏幕
		public const int OPERATION_ECG = 173;
		//液压刹车按钮
		public const int ELETRIC_BRAKE = 174;
		// 宝石箱
		public const int GEM_BOX = 175;
		//呼吸面罩
		public const int BREATHING_MASK = 176;
		//救护车的红灯
		public const int AMBULANCE_LAMP = 177;
	}
}
