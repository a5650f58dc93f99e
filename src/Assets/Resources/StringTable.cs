/*
 * Holds the game's display text as static string tables, one row or slot per language. In each
 * two-dimensional table the first index picks the language and the second picks the item, so
 * EquipName[0,2] is "Magic Gem" and EquipName[1,2] is "神奇宝石". Item order is shared between related
 * tables: EquipName and EquipExplain both list the five products in the same order. Strings carry
 * their own "\n" breaks for line wrapping. Some hold literal markers such as XX, XXX or xxxx, and
 * nothing in this class fills them in.
 */
using System;

/// <summary>
/// Has no instance members, so all access goes through the static fields, as in
/// StringTable.tips[lang, i]. Because these are rectangular arrays, the compiler requires every
/// language row of a table to have the same length. Adding an entry to one language therefore needs
/// a matching entry in the other. For example, EquipName.GetLength(0) is 2 and GetLength(1) is 5,
/// and tips has 30 entries per row, so its valid item indexes run from 0 to 29.
/// </summary>
class StringTable  
  {
    //product name
    public static string[,] EquipName = new string[,] 
	    {
	    	{"Jump Gem",
             "Detonator",
             "Magic Gem",
             "Power Flask",
             "Double"},
		   {"跳跃宝石",
            "雷管",
            "神奇宝石",
            "能量剂",
            "翻倍"}
        };
	//product explain
	public static string[,] EquipExplain = new string[,] 
	    {
	    	{"Exchange the position \nof two gems) prize：\n1500g"
			,"Set off all special gems, \nand get thesilver coins.\nprize：500g"
			,"Turn two of all gemsinto \nrandom specialgems.\n(Silver coins or Supern\nova Gems are not inclu-\nded)prize：1000g"
			,"Add 30% power auto \nmantically when the \npower is off next round\n(Only can be used once \nevery round)prize：\n2500g"
			,"Get double silver coins \nnext round.prize：3000g"	
			},
			{"使用道具后，可在矩阵中\n任意交换2个宝石的位\n置.价值：1500g"
			,"使用道具将引爆矩阵中所\n有特殊宝石，银币则从\n宝石上脱离.价值：500g"
			,"使用道具后矩阵所有宝石\n中有2个变为随机特殊\n宝石（不包括银币宝石及\n大灾变宝石）.价值：1000g"
			,"下一局游戏在电力消耗完\n后将自动补充30格电力\n（每局仅可自动使用一\n次）.价值：2500g"
			,"拥有该道具时，下一局游\n戏将使所得银币翻倍为\n2倍.价值：3000g"	
			}
        };
		//level expalin
		public static string[,] LevelExplain = new string[,] 
	    {
	    	{
			"It's said that the magic ball stood for sun \npassed down by the ancient phoenicians is in \nAsia.If I could find it!"
			,"Wow, Europe! The 'Romantic Road' is under \nthis ground! It's a tablet that carved a story \nabout 'The king of the gods' turned into a lovely \nbull to make Europa princess favor. Can I find \nit luckly?"
			,"The stories say there is a most luxurious \npeal 'Miraculous Light'. It must be very good\n to light at night."
			,"'Hardship Heart'？Although not so good-\nlooking, but seemingly antique level is valuable. \nFind clues first. Uh, it's really a hardship."
			,"Antarctica! There seems to be a thousand \nyears cold stone'Ice gear'. It's so great that \ncan warm in winter and cool in summer. I really \nhope to find it quickly, and then needn't to stay \nhere."
			,"The 'Wisdom Fruit' crown passed down by \nIndians is definitely not poor. I must find it. \nSuch a thing full of wisdom can only be owned by a \nclever beauty girl just as me!"
			,"'Brave Sigh'? Seemingly useless to me. But \nit's not bad to find it out to play. I heard \nit was a handsome western sword. (*^__^*) "	
			},
			{"据说亚洲流传有古腓尼基人流传下来代表太阳\n的“希望起源”魔法球，要是能让我找到那该多\n好！"
			,"哇！欧洲，传说画有“万神之王”化身可爱公牛\n讨欧罗巴公主欢心的石碑“浪漫之路”就深埋在\n这片土地，不知道我能不能幸运的找到了！"
			,"传说这里流传有世界上最奢华的夜明珠“奇迹之\n光”，古埃及人的手艺肯定错不了，要是能找\n来晚上当电灯用肯定特别好"
			,"石犁“磨难之心”吗？虽然不怎么好看，不过貌\n似古董级的都很值钱，先找到线索再说。唉！\n是挺磨难的。"
			,"南极洲呀！好像这里有块千年寒石“寒冰齿轮”，\n能够冬暖夏凉，真好，真希望快点找到，就不\n用呆在这么冻的地方了"
			,"印第安人流传下来的“智慧结晶”王冠肯定不会\n差的，我一定要找到，这么充满智慧的东西，\n应该只有我这么聪明的美女能拥有。"
			,"'勇者叹息‘？貌似对我没多大用处，不过找来玩\n玩也不错，据说还是把很帅气的西洋剑，\n(*^__^*) "	
			}
        };
		//in the game,Usami's expression and word
		public static string[,] ExpressionAndWordArray = new string[,] 
	    {
	    	{
			"So lucky yesterday. I found the fragment \neasily. Hope to get another fragment today. \nIt's said that the fragment is XX metres \nbelow the ground."
			,"What a nice day for treasure hunt! I will \nfind the fragment I need, I will! It's said \nthat the fragment is XX metres below the \nground."
			,"What a horrible weather! You'd better not\n affect me to get the fragment in XX meters."
			,"Fortunately there is no rain. If not, I \ncoundn't get the fragment in XX meters."
			,"Fortunately the rain stopped. If not, I \ncoundn't get the fragment in XX meters. All \nright, some rain is convenient for digging."
			,"It's a little hot. But I'm happy today. \nI will be in a better mood if I can get the \nfragment in XX meters."
			,"The last fragment. God bless me to get it \nsuccessfully. It seems not so difficult for \nXX meters depth."
			,"I'm coming to XX meters below the ground. \nLovely treasure, I will take you home!!Ah!!"
			
			,"Go forward \nto the goal!\nLovely treasure, \nI'm coming! XX meters, no \nproblem!"
			,"Wow!!Close \nto the treasu\nre"
			,"Wonderful!!A \nbig step to \nthe treasure."
			,"What a pity!\nI am so close."
			,"Excellent!! \nI get it!!"
			,"The fuel is \nrunning out,\nI will fail \nif not supply \nin time!"
			
			,"Only few fuel \nleft. I will \nfail?"
			
			,"Wow!Gold!"
			,"Beautiful diamond！"
			,"Fossil！It \nmust be worth \na lot!"
			,"There, there, \nhurry up! "
			,"Have been \ndigging half, \ncome on! "
			,"You're getting \nthe treasure! \nGo for it!"
			,"See it! Dig\n the treasure \nimmediately!!"
			
			,"Cool!!!"
			,"Great!!!"
			,"Perfect!!!"
			,"Unbelivable!!! "
			,"God level!!! \nI want to \nmarry you!!! "
			},
			{
			"昨天运气真好，一下子就找到了碎片，今天希\n望也能找到碎片，听说那碎片就在地下XX\n米处"
			,"今天天气真好，最适合探险寻宝了，我今天肯\n定能找到我所需要的碎片，据说那碎片就在地\n下XX米处"
			,"这死阴沉的鬼天气，最好别影响到我挖XX米\n处的碎片"
			,"还好没下雨，不然我今天就挖不到XX米处的\n碎片了"
			,"还好雨停了，不然今天就不能挖到XX米处的\n碎片了，下点雨更方便挖掘，不错！"
			,"太阳有点大呀，不过本小姐今天心情好，要\n是能挖到XX处的碎片，肯定心情更好"
			,"最后一块碎片了，千万要顺利挖到呀，这深度\nXX米，貌似不怎么难嘛！"
			,"地下XX米的宝贝我来了，等着哦，很快就能\n带你回家了！！啊哈哈！！！"
			
			,"向目标前进，可爱的遗迹圣物，我来了，乖\n乖等着哦！不就是XX米嘛，难不倒我！"
			,"真好！离宝贝\n又近一步！"
			,"真棒呀！巨\n人的脚步呀！"
			,"可惜呀！就\n差一丁点呀！"
			,"真是太棒了\n！！！终于让\n我挖到了！！\n！"
			,"哎呀！就剩\n30S时间了，\n赶快加油呀！\n！！"
			,"就剩5秒了，\n难道我要失\n败了！！！"
			
			,"哇！金子！"
			,"这钻石真漂亮！"
			,"这化石一定\n很值钱！"
			,"那里，那里，\n赶快！"
			,"已经挖到一半\n了，加油呀！"
			,"马上就要挖到\n宝藏了，加\n油哦！"
			,"看到了，看到\n了，马上就\n能挖到了宝\n藏了！"
			
			,"好厉害哦！！！"
			,"实在太厉害了\n！！！"
			,"好帅气哦！！！"
			,"太完美了！！！"
			,"神级般的人物\n！！！我要嫁给\n你！！！"
			}
        };
		//back word notice the money is not enough
		public static string[] BackChange = new string[]	
	    {
		    "opps!no enou\ngh coins!cannot\n buy the item!",
			"对不起！你现在的\n银币不够了！无法\n完成购买！"
        };
		//back word notice you have success to buy the item
		public static string[] SuccessBuy = new string[]	
	    {
		    "succeed!you can\n still take\n xxxx of it ",
			"恭喜你！成功购买\n道具。还可购买\nxxxx个。"
        };
		//reward name
		public static string[,] RewardName = new string[,] 
	    {
	    	{"Hellfire","Stars","Colorful","Shock wave","Perfect performance","Big buck","Bling bling"},
            {"烈焰地狱","星球","五彩缤纷","冲击波","完美表现","发财啦","闪闪发光"}
        };
		/**very reward's word*/
		public static string[,] Reward = new string[,] 
	    {
	    	{
			"Congratulations!You \nget a copper\n XXX medal."
			,"Congratulations!You \nget a silver\n XXX medal."
			,"Congratulations!You \nget a gold\n XXX medal."
			,"Congratulations!You \nget a diamond\n XXX medal."
			},
			{	"恭喜你！获得了铜\n奖牌的XXX奖章"
			,"恭喜你！获得了银\n奖牌的XXX奖章"
			,"恭喜你！获得了金\n奖牌的XXX奖章"
			,"恭喜你！获得了钻\n石奖牌的XXX奖\n章"
			}
	    };
		//when the dialog message is evation word
		public static string[] DialogEvationAddCoinWord = new string[]
		{
			"Thank you for evaluating the \ngame. Give 2000 gold to you \nfor your support.",
			"恭喜你成功对本游戏进行星级\n评价，在此谨代表游戏制作组感谢\n你的支持，并送上礼金5000银币！！！"
		};
		//tips word in the dialog
		public static string[,] tips = new string[,]
		{
		    {
		    	"click the new fragment beside the map can \nstart a new game"
		      ,"collect all the fragment of the map ,and begin \nto ruins the  treasure."
		      ,"if the gem make you confused,click '?'and get \nsome  tips"
		      ,"if you don't know how to do ,click 'Reset',\nsurprised wii come "
		      ,"club 'Clear Gem'and eliminate any gem "
		      ,"hold  'perfect performance'and  'shock wave' \nmedal ,get a chance to use 'Reset'."
		      ,"hold  'Hellfire' Colorful 'and'Stars' medal ,\nget a chance to use 'Clear Gem'."
		      ,"dig more 100 meters will be able to use the \nskill once more "
		      ,"the more medal you hold and the more skill \nyou can  use in the round "
		      ,"use Skills and items reasonable,Achieve a\n multiplier effect"
		      ,"'Power Flask'and 'Double'will be used by\n system after your purchase them ."
		      ,"after purchase the items ,you can click it to \nused in the the game interface"
	           ,"use 'magic gem' and make any gem to Special \ngem"
	           ,"the item 'detonator' can detonated all the \nspecial gems"
	           ,"the item 'Jump Gem'can exchange the position \nof any gems"
	           ,"4 of the same color gems connection can turn \nto  a Flame gem."
	           ,"Flames gem explosion can eliminate the gems \nall around it ."
	           ,"5 of the same gems make up to a special shape \nbecome a Star Gem"
	           ,"a Star Gem can explodes every gem in its row \nand column."
	           ,"matching five gems in a row turn to a Energy \nGem"
	           ,"When a Energy Gem swapped with another \ngem, it detonates every gem of that color"
	           ,"if you lucky to change the position in two \nof energy gem ,all the gem and dirt wii \nbe eliminate"
	           ,"matching  6 of the same gems will turn to a \nspecial gem  "
	           ,"dirt will be accumulated if you not clear it "
	           ,"you must be find the treasure as quickly as\n possible in the treasure map "
	           ,"different kind of operating make a different \nexpression in usami"
	           ,"If your performance make usami admiration, \nmaybe the rabbit will give you a special \nreward!"
	           ,"click a medal in medal room,check the instr-\nuction of it "
	           ,"remember share your best achievement toyour \n friends !we will give you award"
	           ,"If you see a gold mine, dug up , it is your \nwealth."
			},
			{
				 "点击大地图旁边圆盘的最新碎片可开始游戏。"
		       , "当集齐所在大洲的所有地图碎片之后，就可以\n开始遗迹宝物的探索了。"
		       , "在眼花缭乱时点下“？”技能，会得到消除的提\n示。"
		       , "在无从下手时，点击“洗牌”技能，或许惊喜马\n上就来。"
		       , "“消除”技能能把任何宝石变没了。"
		       , "只要同时拥有“完美表现”“冲击波”奖章，就\n可增加1次“洗牌”技能的使用次数。"
		       , "只要同时拥有“烈焰地狱”“星球”“五彩缤纷”\n奖章，就可增加1次“消除”技能的使用次数。"
		       , "每向下多挖100米就能多使用一次技能哦！"
		       , "获得的奖章越多，每盘能使用的技能次数就越多\n哦！"
		       , "合理配合使用技能和道具，能使你的效率事半功\n倍。"
		       , "购买道具“能量剂”与“翻倍”后可自动使用。"
		       ,"购买道具后，其图标会出现在游戏界面中，可点\n击使用。"
	           ,"使用道具“神奇宝石”后使任意2个宝石变为特殊\n宝石。"
	           ,"使用道具“雷管”可引爆所有的特殊宝石。"
	           ,"使用道具“跳跃交换”可任意交换2个宝石的位置。"
	           ,"4个同色的宝石连线可生成一个烈焰宝石。"
	           ,"烈焰宝石爆炸时可消除其周围的所有宝石。"
	           ,"5个相同的宝石通过特殊的形状就可以组成十字\n电芒宝石，究竟是什么样的形状呢？"
	           ,"引发十字电芒宝石效果后可以十字架形式消除宝\n石。"
	           ,"聚能宝石可由5个同色宝石连线生成。"
	           ,"任意宝石与聚能宝石交换位置，就可以使与其相\n同颜色的所有宝石被消除掉。"
	           ,"如果你很幸运的让2个聚能宝石相互交换位置，\n那就可消除所有的宝石和土层。"
	           ,"假如你能让6个相同的宝石连线，那么就会生成\n新的特殊宝石哦！"
	           ,"在遗迹宝物的探索中，如果不努力清理的话，\n已清理的积土还会重新堆积起来哦！"
	           ,"遗迹宝石不知被埋藏在什么地方，尽可能快的\n找到它，才能挖掘出遗迹宝物哦！"
	           ,"你的各种动作都会使兔美的表情发生变化哦！"
	           ,"假若你的表现让兔美赞叹不已，兔美会有特殊\n的奖励哦！"
	           ,"点击奖章室的奖章图标可查看奖章说明。"
	           ,"获得厉害的成就时记得分享给好友，还能得到\n奖励哦！"
	           ,"如果看到金矿，那就挖起来，那是你的财富。"
			}
		};
		//is exit word
		public static string[,] IsExitTip = new string[,]
		{
			{"BACK TO TITLE","QUIT THIS ROUND AND\nBACK TO TITLE"},
			{"返回到开始菜单","是否要返回选关，并\n放弃本局游戏?"}
		};
  }
