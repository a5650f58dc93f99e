/*
 * Runs the rules of a match-three digging board. The board is an 8x8 grid of packed long values:
 * the low byte holds a shape code, and the higher bits carry special-diamond, animation, soil,
 * relic and challenge-score flags; boss levels add a parallel int grid of dust levels. The view
 * calls GetArray over and over, and each call advances one step of a flag-driven state machine
 * (swap, match detection, clearing, gravity refill, new soil rows, tools) and then returns the
 * grid. Taps enter through AcceptPosition, and most tool methods act only while isAccept is set
 * before handing control back to GetArray. The countdown runs on ToFileTime ticks against
 * finishTime and is read through GetGameTime, while GetGameState and GetGameGrade report the
 * outcome.
 */
using UnityEngine;
using System;

public class DiamondCore : MonoBehaviour {
	/// <summary>
	/// Board size. Row 0 is the top and row LINENUM-1 the bottom, since Rearrange pulls cells
	/// toward higher row numbers. Rows from NORMALLINENUM down start as soil.
	/// </summary>
	public const int LINENUM=8;
	public const int COLUMNNUM=8;
	public const int NORMALLINENUM=4;
	public const int LEVEL1=7;
	public const int LEVEL2=7;
	public const int REWARDSNUM=7;
	/// <summary>
	/// Compared with the l2 constructor argument: l2 equal to 8 selects a boss level.
	/// </summary>
	public const int BOSSCHIP=8;
	public const int TOOLNUM=5;
	/// <summary>
	/// Starting countdown in seconds; SetGameBegin adds addTimeTest to it.
	/// </summary>
	public const int INITGAMETIME=120;
	public const int NORMALDIAMONDNUM=5;
	/// <summary>
	/// Bit flags ORed into each cell of m above the shape byte. From WITHFIRE at bit 8 upward each
	/// flag is a single bit. Bits 24-27, 36-39, 40-43 and 48-51 are kept for the 4-bit fields read
	/// with GETWITHSOILDIAMONDSHAPE, GETSHRINKCENTERLINE, GETSHRINKCENTERCOLUMN and
	/// GETINTERLINKORDER.
	/// </summary>
	public const long WITHNORMAL=0x00;
	/// <summary>
	/// WITH* bits mark a diamond that carries a special. Fire clears a 3x3 block, thunder clears
	/// its whole row and column, and super energy marks every diamond of one shape (see FireClear,
	/// ThunderClear and SymbolSuperEnergy).
	/// </summary>
	public const long WITHFIRE=0x100;
	public const long WITHTHUNDER=0x200;
	public const long WITHSUPERENERGY=0x400;
	public const long WITHROTATE=0x800;
	/// <summary>
	/// WILL* bits and the *CENTER bits below are temporary marks, set while an effect is resolved,
	/// so a returned grid shows which cells an effect hit. They are stripped later, mostly in
	/// ClearShrinkAndRare.
	/// </summary>
	public const long WILLFIRE=0x1000;
	public const long WILLTHUNDER=0x2000;
	public const long WILLSUPERENERGY=0x4000;
	/// <summary>
	/// Marks the two cells of a pending swap; GetArray drops it once the swap is kept or reverted.
	/// </summary>
	public const long WITHCHANGE=0x8000;
	/// <summary>
	/// SHRINKCENTER marks the cell that survives a match of four or more as a new special, and
	/// SHRINKMEMBER marks the other matched cells. Members also carry a row and column in bits
	/// 36-39 and 40-43 (see shrink).
	/// </summary>
	public const long SHRINKCENTER=0x10000;
	public const long SHRINKMEMBER=0x20000;
	public const long SUPERENERGYCENTER=0x40000;
	public const long FIRECENTER=0x80000;
	public const long THUNDERCENTER=0x100000;
	/// <summary>
	/// Marks the cell chosen by SetHint; ClearHint removes it from every cell.
	/// </summary>
	public const long WITHHINT=0x200000;
	public const long WITHSUPERSTAR=0x400000;
	/// <summary>
	/// Marks freshly generated soil rows until ClearWithNewSoil strips it one call later. The jump
	/// from 0x800000 to 0x10000000 leaves bits 24-27 free for the buried-diamond field.
	/// </summary>
	public const long WITHNEWSOIL=0x800000;
	/// <summary>
	/// Flags soil that just lost a level or broke; ClearWithFallSoil strips it on every fall pass.
	/// </summary>
	public const long WITHFALLSOIL=0x10000000;
	public const long WITHCOINDIAMOND=0x20000000;
	public const long WITHMAGICALDIAMOND=0x40000000;
	/// <summary>
	/// Relic items buried in SOIL1 cells. Once the soil breaks they get WITHFLY, and
	/// ClearWithFallSoil pays 300, 200 or 100 coins for fossil, crystlcv and goldore.
	/// </summary>
	public const long WITHSOILFOSSIL=0x80000000;
	public const long WITHSOILCRYSTLCV=0x100000000;
	public const long WITHSOILGOLDORE=0x200000000;
	/// <summary>
	/// Marks a coin or relic that has been released. Rearrange, ClearShrinkAndRare and
	/// ClearWithFallSoil turn it into coins; WITHZOOM marks specials picked by DetonatorTool.
	/// </summary>
	public const long WITHFLY=0x400000000;
	public const long WITHZOOM=0x800000000;
	/// <summary>
	/// WITH3NORMALCLEAR marks cells of a plain three-in-line match, which ClearShrinkAndRare
	/// empties. WITHJUMP and WITHCLEARSINGLEMOVE mark cells targeted by the jump-change and clear
	/// tools.
	/// </summary>
	public const long WITH3NORMALCLEAR=0x100000000000;
	public const long WITHJUMP=0x200000000000;
	public const long WITHCLEARSINGLEMOVE=0x400000000000;
	/// <summary>
	/// Flags a cell whose challengeMarkArray entry holds a score to display; ClearShrinkAndRare and
	/// ClearShowMark remove it.
	/// </summary>
	public const long WITHSHOWCHALLENGEMARK=0x800000000000;

	/// <summary>
	/// Flags for bossArray cells. The low nibble is a dust level from 0 to 3, and the higher bits
	/// mark the relic area, dust that was just hit, and dust that just regrew.
	/// </summary>
	public const int EMPTYDUST=0;
	public const int WITHRELIC=0x10;
	public const int WITHDUSTFALL=0x20;
	public const int WITHNEWDUST=0x40;

	//clear effect
	public static long GETEFFECT=0xFFFFFFFFFFFF00;
	/// <summary>
	/// Each CLEAR* mask is the complement, within the low 56 bits, of one flag or field, and is
	/// ANDed in to drop it. CLEARSHAPE likewise keeps everything except the shape byte.
	/// </summary>
	public const long CLEARWITHFIRE=0xFFFFFFFFFFFEFF;
	public const long CLEARWITHTHUNDER=0xFFFFFFFFFFFDFF;
	public const long CLEARWITHSUPERENERGY=0xFFFFFFFFFFFBFF;
	public const long CLEARWITHROTATE=0xFFFFFFFFFFF7FF;
	public const long CLEARWILLFIRE=0xFFFFFFFFFFEFFF;
	public const long CLEARWILLTHUNDER=0xFFFFFFFFFFDFFF;
	public const long CLEARWILLSUPERENERGY=0xFFFFFFFFFFBFFF;
	/// <summary>
	/// Keeps only the shape byte.
	/// </summary>
	public const long CLEARALLEFFECT=0xFF;
	public const long CLEARSHAPE=0xFFFFFFFFFFFF00;
	public const long CLEARWITHCHANGE=0xFFFFFFFFFF7FFF;
	public const long CLEARSHRINKMEMBER=0xFFFFFFFFFDFFFF;
	public const long CLEARSHRINKCENTER=0xFFFFFFFFFEFFFF;
	public const long CLEARSUPERENERGYCENTER=0xFFFFFFFFFBFFFF;
	public const long CLEARFIRECENTER=0xFFFFFFFFF7FFFF;
	public const long CLEARTHUNDERCENTER=0xFFFFFFFFEFFFFF;
	public const long CLEARWITHHINT=0xFFFFFFFFDFFFFF;
	public const long CLEARWITHSUPERSTAR=0xFFFFFFFFBFFFFF;
	public const long CLEARWITHNEWSOIL=0xFFFFFFFF7FFFFF;
	public const long CLEARWITHFALLSOIL=0xFFFFFFEFFFFFFF;
	public const long CLEARWITHCOINDIAMOND=0xFFFFFFDFFFFFFF;
	public const long CLEARWITHMAGICALDIAMOND=0xFFFFFFBFFFFFFF;
	public const long CLEARWITHSOILFOSSIL=0xFFFFFF7FFFFFFF;
	public const long CLEARWITHSOILCRYSTLCV=0xFFFFFEFFFFFFFF;
	public const long CLEARWITHSOILGOLDORE=0xFFFFFDFFFFFFFF;
	public const long CLEARWITHFLY=0xFFFFFBFFFFFFFF;
	public const long CLEARWITHZOOM=0xFFFFF7FFFFFFFF;
	public const long CLEARSHRINKCENTERLINE=0xFFFF0FFFFFFFFF;
	public const long CLEARSHRINKCENTERCOLUMN=0xFFF0FFFFFFFFFF;
	public const long CLEARWITH3NORMALCLEAR=0xFFEFFFFFFFFFFF;
	public const long CLEARWITHJUMP=0xFFDFFFFFFFFFFF;
	public const long CLEARWITHCLEARSINGLEMOVE=0xFFBFFFFFFFFFFF;
	public const long CLEARWITHSHOWCHALLENGEMARK=0xFF7FFFFFFFFFFF;

	/// <summary>
	/// Drop the dust level nibble or one bossArray flag from a dust cell.
	/// </summary>
	public const int CLEARDUSTSHAPE=0xFFFFF0;
	public const int CLEARWITHRELIC=0xFFFFEF;
	public const int CLEARWITHDUSTFALL=0xFFFFDF;
	public const int CLEARWITHNEWDUST=0xFFFFBF;
	//get effect
	public const int GETDUSTSHAPE=0xF;
	/// <summary>
	/// GETSHAPE extracts the shape code: 0 empty, 1-5 ordinary diamonds, 7 super energy, 9-13 soil
	/// levels. GETWILLEFFECT covers bits 12-20 (the WILL*, WITHCHANGE, SHRINK* and *CENTER bits),
	/// so a zero result means no effect is pending on the cell.
	/// </summary>
	public const long GETSHAPE=0xFF;
	public const long GETWILLEFFECT=0x1FF000;
	public const long GETSHRINKCENTERLINE=0xF000000000;
	public const long GETSHRINKCENTERCOLUMN=0xF0000000000;
	/// <summary>
	/// Reads the diamond buried inside a soil cell. It is stored as a shape code in bits 24-27 and
	/// shifted down by WITHSOILDIAMONDMOVE when the soil breaks.
	/// </summary>
	public const long GETWITHSOILDIAMONDSHAPE=0xF000000;
	public const long CLEARWITHSOILDIAMONDSHAPE=0xFFFFFFF0FFFFFF;
	/// <summary>
	/// Reads the 4-bit chain position that FireClear and ThunderClear write for each detonation.
	/// </summary>
	public const long GETINTERLINKORDER=0XF000000000000;
	public const long CLEARINTERLINKORDER=0xF0FFFFFFFFFFFF;
	//shape type
	public const long SUPERENERGYDIAMOND=0x7;
	/// <summary>
	/// Coin cells share code 5 with an ordinary diamond; clearing and payout code tells them apart
	/// by the WITHCOINDIAMOND flag.
	/// </summary>
	public const long COINDIAMOND=0x5;
	public const long EMPTYDIAMOND=0x0;
	/// <summary>
	/// Soil codes 9-13 sit above SUPERENERGYDIAMOND, so tests such as shape &gt;= SOIL1DIAMOND or
	/// shape &gt; SUPERENERGYDIAMOND separate soil from diamonds. Hitting soil subtracts the damage
	/// value from its code.
	/// </summary>
	public const long SOIL1DIAMOND=0x9;
	public const long SOIL2DIAMOND=0xA;
	public const long SOIL3DIAMOND=0xB;
	public const long SOIL4DIAMOND=0xC;
	public const long SOIL5DIAMOND=0xD;
	//dust type
	public const int DUST1=0x1;
	/// <summary>
	/// Dust levels. ClearDust subtracts the damage value, and level 0 means the cell is clear.
	/// </summary>
	public const int DUST2=0x2;
	public const int DUST3=0x3;
	//shrink style
	public const long SHRINKCENTERLINE0=0x0000000000;
	/// <summary>
	/// Row index of a shrink center stored in bits 36-39, chosen by SetShrinkLine.
	/// </summary>
	public const long SHRINKCENTERLINE1=0x1000000000;
	public const long SHRINKCENTERLINE2=0x2000000000;
	public const long SHRINKCENTERLINE3=0x3000000000;
	public const long SHRINKCENTERLINE4=0x4000000000;
	public const long SHRINKCENTERLINE5=0x5000000000;
	public const long SHRINKCENTERLINE6=0x6000000000;
	public const long SHRINKCENTERLINE7=0x7000000000;
	public const long SHRINKCENTERCOLUMN0=0x000000000000;
	/// <summary>
	/// Column index of a shrink center stored in bits 40-43, chosen by SetShrinkColumn.
	/// </summary>
	public const long SHRINKCENTERCOLUMN1=0x010000000000;
	public const long SHRINKCENTERCOLUMN2=0x020000000000;
	public const long SHRINKCENTERCOLUMN3=0x030000000000;
	public const long SHRINKCENTERCOLUMN4=0x040000000000;
	public const long SHRINKCENTERCOLUMN5=0x050000000000;
	public const long SHRINKCENTERCOLUMN6=0x060000000000;
	public const long SHRINKCENTERCOLUMN7=0x070000000000;
	//soil and superenergy diamond shape type
	public const long WITHSOILDIAMOND1=0x01000000;
	/// <summary>
	/// Values of the buried-diamond field in bits 24-27; SetSoilDiamondShape maps shape codes 1-7
	/// onto them.
	/// </summary>
	public const long WITHSOILDIAMOND2=0x02000000;
	public const long WITHSOILDIAMOND3=0x03000000;
	public const long WITHSOILDIAMOND4=0x04000000;
	public const long WITHSOILDIAMOND5=0x05000000;
	public const long WITHSOILDIAMOND6=0x06000000;
	public const long WITHSOILDIAMOND7=0x07000000;
	//move style
	public const int SHRINKCENTERLINEMOVE=36;
	/// <summary>
	/// Bit offsets of the packed fields: 36 and 40 for the shrink center row and column, 24 for the
	/// buried diamond, 48 for the chain order.
	/// </summary>
	public const int SHRINKCENTERCOLUMNMOVE=40;
	public const int WITHSOILDIAMONDMOVE=24;
	public const int INTERLINKORDERMOVE=48;

	//main array
	private long[,] m=new long[LINENUM,COLUMNNUM];
	/// <summary>
	/// m, declared just above, is the live board. GetFall fills mFall with replacement diamonds
	/// stacked at the bottom of each column, and Rearrange copies them into the top of m after
	/// gravity.
	/// </summary>
	private long[,] mFall=new long[LINENUM,COLUMNNUM];
	/// <summary>
	/// Records, per Tool.ToolType index, which tools were used in this game.
	/// </summary>
	public int[] useToolNumArray=new int[TOOLNUM];
	//a few variable needed
	private int lineCheck;
	private int columnCheck;
	/// <summary>
	/// Position of the current hint cell, set to -1 when SetHint finds none. Several methods strip
	/// WITHHINT there before acting.
	/// </summary>
	private int lineHint;
	private int columnHint;
	/// <summary>
	/// First cell picked while the jump-change tool is armed; GetArray later removes its WITHJUMP
	/// mark.
	/// </summary>
	private int lineJump1;
	private int columnJump1;
	/// <summary>
	/// Number of bottom rows replaced by the last MakeNewSoil shift; ClearWithNewSoil reads it.
	/// </summary>
	private int newSoilLineNum;
	/// <summary>
	/// Reward counters indexed by Tool.RewardsType. The constructor replaces this array with the
	/// caller's array object, so every update here is visible through the caller's reference.
	/// </summary>
	private int[] rewardsArray=new int[REWARDSNUM];
	//level setting
	private long[,] bossDustTime;
	/// <summary>
	/// In boss levels bossArray holds each cell's dust level and flags. bossDustTime, declared
	/// above, holds the ToFileTime stamp when a cell's dust was cleared, or -1 when no regrowth is
	/// pending.
	/// </summary>
	private int[,] bossArray;
	/// <summary>
	/// Challenge score shown on each cell flagged WITHSHOWCHALLENGEMARK; allocated only in
	/// challenge mode.
	/// </summary>
	private int[,] challengeMarkArray;
	/// <summary>
	/// Size of the boss relic rectangle in rows and columns, decoded from the boss table;
	/// beginDustL and beginDustC hold its top-left corner.
	/// </summary>
	private int dustLineNum;
	private int dustColumnNum;
	/// <summary>
	/// Boss countdown in seconds, and the percent values for dust levels 3 and 2 that are passed to
	/// Pro.
	/// </summary>
	private int dustTime;
	private int dustPro3;
	private int dustPro2;
	private int beginDustL;
	private int beginDustC;
	/// <summary>
	/// InitSoil adds 20 to depth on every call and picks its tables from the result. finishDepth
	/// separately tracks progress toward successDepth.
	/// </summary>
	private int depth;
	private int totalCoinMark;
	private bool isChallenge;
	private bool isBoss;
	private int level1;
	private int level2;
	/// <summary>
	/// Cells removed by the current detonation chain. SecondClear and ClearSuperEnergy compare it
	/// with the BIGGESTCLEARDIAMONDNUM reward record.
	/// </summary>
	private int oneTimeClearDiamondNum;
	/// <summary>
	/// ToFileTime stamps (100 ns ticks) for the challenge duration. GetTimeChallenge divides their
	/// difference by 10,000,000 to get seconds.
	/// </summary>
	private long beginTimeChallenge;
	private long finishTimeChallenge;
	/// <summary>
	/// Depth gained since the last tool refill. Each 100 grants one shuffle use and one clear use,
	/// up to 5 of each.
	/// </summary>
	private int depthAddChallenge;
	/// <summary>
	/// currentComboHits counts matches found in one TotalCheckAndClear pass. currentTotalComboHits
	/// sums them over a cascade, and bigComboHits keeps the largest cascade.
	/// </summary>
	private int currentComboHits;
	private int currentTotalComboHits;
	private int bigComboHits;
	private int comboClearDiamondNum;
	private int useToolNum;
	/// <summary>
	/// ShuffleTool sets needShuffleTool, and GetArray turns it into needShuffle one call later;
	/// needShuffle makes GetArray reshuffle the board.
	/// </summary>
	private bool needShuffle;
	private bool needShuffleTool;
	//init array
	private int not1SoilNum;
	/// <summary>
	/// Counters reset by InitSoil and shared by its two InitOneLineSoil rows. They cap harder soil,
	/// buried specials and rare items per pair of rows.
	/// </summary>
	private int sDiamondNum;
	private int soil4Num;
	private int soil3Num;
	private int soil2Num;
	private int goldoreNum;
	private int crystlcvNum;
	private int fossilNum;
	//main condition
	private bool isRearrange;
	/// <summary>
	/// GetArray stage flags, each naming the step the next call runs. isRearrange, declared above,
	/// means the board has settled and should be checked for matches.
	/// </summary>
	private bool isSuperEnergyRearrange;
	private bool isFall;
	private bool isChange;
	private bool isRevert;
	private bool isCanClear;
	private bool isChangeFinish;
	private bool isSuperEnergyingFinish;
	//special clear special effect
	private bool isSuperEnergyClearAll;
	/// <summary>
	/// Set by SetIsSuperEnergyClearAllFalse after the view has played a double super energy swap,
	/// so the next GetArray rebuilds the board.
	/// </summary>
	private bool isSuperEnergyClearAllFinish;
	private bool isMakeNewSoil;
	private bool isWithThunderExplodeBySuper;
	//tool
	private bool isUseMagicalTool;
	/// <summary>
	/// Two-step tool flags. The tool method sets the first flag (declared above), GetArray moves it
	/// to the Finish flag, and the effect is applied one call later.
	/// </summary>
	private bool isUseMagicalToolFinish;
	private bool isUseDetonatorTool;
	private bool isUseDetonatorToolFinish;
	//other diamond effect
	private bool isTimePause;
	/// <summary>
	/// isTimePause, declared above, freezes the countdown in GetGameTime while the board is busy.
	/// isSuperEnergySecondClear stops SecondClear from resetting oneTimeClearDiamondNum during
	/// ClearSuperEnergy.
	/// </summary>
	private bool isSuperEnergySecondClear;
	private bool isMakeNewDust;
	private bool isPrint;
	/// <summary>
	/// Jump-change tool state. First waits for the first cell, Second waits for the second cell,
	/// and the plain flag starts the swap sequence in GetArray.
	/// </summary>
	private bool isJumpChangeSingleMove;
	private bool isJumpChangeSingleMoveFirst;
	private bool isJumpChangeSingleMoveSecond;
	/// <summary>
	/// Clear tool state. SetClearDiamondSingleMove arms it, then AcceptPosition stores the target
	/// in lineClear and columnClear and starts the two-step removal.
	/// </summary>
	private bool isClearDiamondSingleMove;
	private bool isClearDiamondSingleMoveBegin;
	private bool isClearDiamondSingleMoveBeginFinish;
	private		int lineClear=-1;
	private		int columnClear=-1;
	/// <summary>
	/// isAddTime grants one 30-second extension when the countdown reaches zero. isDoubleCoin
	/// doubles the coins that GetAddCoin reports.
	/// </summary>
	private bool isAddTime;
	private	bool isDoubleCoin;
	/// <summary>
	/// Raised by SetExpressionAndWordArray and read-and-cleared by GetIsChangeWord.
	/// </summary>
	private bool isChangeWord;
	/// <summary>
	/// Set when a run of six or more makes a super star; the next settled-board step starts the
	/// explosion instead of checking for matches.
	/// </summary>
	private bool isHasSuperStar=false;
	private bool stopRotate=false;
	private bool isGamePause=false;
	private bool isArrayChange;
	//testbool
	private bool isSuperStarExploder=false;
	/// <summary>
	/// Set by SetIsSuperStarExplodeFalse, after which GetArray runs ClearSuperStarExplode.
	/// </summary>
	private bool isSuperStarExploderFinish=false;
	private	bool isMakeNewSoilFinish=false;
	/// <summary>
	/// Set by SetGameBegin. Until then GetArray, AcceptPosition and GetGameTime leave the board and
	/// the clock alone.
	/// </summary>
	private bool isGameBegin=false;
	private bool isJumpChangeSingleMoveFinish=false;
	private bool isJumpChangeSingleMoveChangeFinish=false;
	private bool jumpChangeBegin=false;
	private bool jumpChangeBeginFinish=false;
	/// <summary>
	/// One-shot signals for the view, each read and cleared by its Get method.
	/// </summary>
	private bool isRevertMusic=false;
	private bool isHasSuperEnergyExplode=false;
	private bool isHasFall=false;
	/// <summary>
	/// Keeps the time pause after a board-wide clear until SetAddTime(2) releases it.
	/// </summary>
	private bool isClearAllArray=false;
	private bool isShowPause=false;

	/// <summary>
	/// Cells of the current swap: line1/column1 is the selected cell and line2/column2 the tapped
	/// neighbour. The four-in-line branches compare against them to place the new fire diamond.
	/// </summary>
	private int line1=-1;
	private int line2=-1;
	private int column1=-1;
	private int column2=-1;
	/// <summary>
	/// Currently selected cell. -2 means none, and it can never pass the adjacency test in
	/// AcceptPosition, because a difference of exactly 1 would need row or column -1 or -3.
	/// </summary>
	private int lineRotate=-2;
	private int columnRotate=-2;

	private int gameState=0; //0 is just game;1 is success;2 is game over;;3is boss game finish Relic find
	/// <summary>
	/// Coins earned in this game; GetAddCoin doubles the value when isDoubleCoin is set.
	/// </summary>
	private int addCoin=0;
	//time
	private long finishTime=0;
	/// <summary>
	/// gameTime is the remaining time in whole seconds. finishTime, declared above, is the
	/// ToFileTime tick at which it reaches zero; 10,000,000 ticks make one second.
	/// </summary>
	private long gameTime=0;
	/// <summary>
	/// Approximation of pi, used to turn degrees into radians in the sine terms of GetFall and
	/// InitSoil.
	/// </summary>
	private double PAI=3.141596;
	/// <summary>
	/// Total challenge score, raised by CountChallenge.
	/// </summary>
	private int markChallenge;
	/// <summary>
	/// Remaining uses of the clear and shuffle tools; MakeNewSoil refills them.
	/// </summary>
	private int clearSingleMove;
	/// <summary>
	/// successDepth is the depth needed to win a normal level, taken from tf.levelDepthArray.
	/// finishDepth is the depth reached so far.
	/// </summary>
	private int successDepth;
	private int finishDepth;
	private Tool.ExpressionAndWord expressionAndWord;
	/// <summary>
	/// Expression index per event, copied from tf. SetExpressionAndWordArray uses the same event
	/// number to index this array and StringTable.
	/// </summary>
	int[] expressionArray=new int[27];
	int expression=1;
	string word=string.Empty;

	/// <summary>
	/// Super energy diamonds currently on the board; GetFall compares it with showTotalNum before
	/// spawning more.
	/// </summary>
	int superEnergyDiamondNum;
	/// <summary>
	/// Maximum number of super energy diamonds GetFall may spawn in one refill.
	/// </summary>
	int oneTimeFallNum=1;
	int add90TimeNum=0;
	/// <summary>
	/// Score collected toward the grade computed in GetGameGrade.
	/// </summary>
	private int comboHitsMark;
	/// <summary>
	/// Extra seconds added through SetGameTimeTest, also applied by SetGameBegin.
	/// </summary>
	private int addTimeTest=0; 
	/// <summary>
	/// Next chain position that FireClear and ThunderClear write into bits 48-51.
	/// </summary>
	private long interlinkOrder;

	/// <summary>
	/// showTotalNum caps super energy on the board when refilling; addSuperEnergyPro is only
	/// stored, by SetAddSuperEnergyPro.
	/// </summary>
	int showTotalNum=3;
	int addSuperEnergyPro;
	/// <summary>
	/// addTimeStatus (1 for +31 s, 2 for +91 s) is raised by soil progress and polled by the view
	/// through GetAddTimeStatus. The view confirms with SetAddTime, which sets addTimeStatusFinish
	/// so GetGameTime adds the time.
	/// </summary>
	int addTimeStatus=0;
	int addTimeStatusFinish=0;
	/// <summary>
	/// One entry per shape 1-6. An entry becomes true once a super energy sweep of that shape has
	/// started in the current resolution, so a later hit marks the cell WILLSUPERENERGY instead of
	/// starting another sweep.
	/// </summary>
	bool[] superEnergyType=new bool[SUPERENERGYDIAMOND-1];
	private int shuffleSingleMove=0;
	/// <summary>
	/// Soil counter used in GetFall's sine term. It starts at 30, drops by one per broken soil
	/// cell, and MakeNewSoil adds WITHRELIC to it per generated pair.
	/// </summary>
	private int soilNum=30;

	/// <summary>
	/// Game start time in whole minutes (ToFileTime divided by 600,000,000), used to log play time.
	/// </summary>
	int beginTimeEvaluation=0;

	/// <summary>
	/// Damage values: how many soil or dust levels each kind of clear removes.
	/// </summary>
	int NORMALVALUE=1;
	int FIREVALUE=2;
	int THUNDERVALUE=3;
	int SUPERENERGYVALUE=3;
	int SUPERSTARVALUE=4;
	int WILLSUPERENERGYVALUE=2;
	//level setting to evaluate
	private bool isAccept=true;
	/// <summary>
	/// isAccept, declared above, gates player input. isPerfect stays true until a swap is reverted
	/// or a hint is requested.
	/// </summary>
	private bool isPerfect=true;
	/// <summary>
	/// Supplies level tables, boss settings, expressions and text replacement.
	/// </summary>
	private Tool tf=new Tool();

	bool isFirstAccept=true;
	/// <summary>
	/// Specials created in this game, counted by GetGameGrade.
	/// </summary>
	private int makeFireNum=0;
	private int makeThunderNum=0;
	private int makeSuperEnergyNum=0;
	private int makeSuperStarNum=0;

	/// <summary>
	/// Sets up one game. l1 and l2 are one-based level and chip numbers: both -1 select challenge
	/// mode, and l2 equal to BOSSCHIP selects a boss level. The board is regenerated until
	/// CheckNeedShuffle reports a playable move.
	/// </summary>
	public DiamondCore (bool addTime,bool doubleCoin,int[] rewards,int clearMove,int shuffleMove,int coin,int l1,int l2){
		isAddTime=addTime;
		isDoubleCoin=doubleCoin;
		if(l1==-1&&l2==-1){
			isChallenge=true;
		}
		if(isDoubleCoin){
			addCoin=0;
		}
		if(l2==BOSSCHIP){
			isBoss=true;
		}
		else{
			isBoss=false;
		}
		if(isChallenge){
			// Challenge timing starts at construction; MakeNewSoil updates the finish stamp.
			beginTimeChallenge=System.DateTime.Now.ToFileTime();
		}
		rewardsArray=rewards;
		clearSingleMove=clearMove;
		shuffleSingleMove=shuffleMove;
		totalCoinMark=coin;
		depth=0;
		// Provisional deadline 120 s ahead (1,200,000,000 ticks); SetGameBegin resets the clock
		// when play starts.
		finishTime=System.DateTime.Now.ToFileTime()+1200000000;
		gameTime=INITGAMETIME;
		// Zero-based indices into tf's depth, boss and expression tables.
		level1=l1-1;
		level2=l2-1;
		expressionArray=tf.expressionArray;
		if(!isBoss&&!isChallenge){
			successDepth=tf.levelDepthArray[level1,level2];
		}
		if(!isChallenge){
			// Picks the opening expression. Integer Random.Range excludes its upper bound, so chip
			// 1 draws 1-5, chips 2-6 draw 0-5, chip 7 draws 0-6 and a boss draws 7 or 8.
			int resultArrayMark=0;
			if(l2==1)
			{
				resultArrayMark=UnityEngine.Random.Range(1,6);
			}
			else if(l2<7)
			{
				resultArrayMark=UnityEngine.Random.Range(0,6);
			}
			else if(l2==7)
			{
				resultArrayMark=UnityEngine.Random.Range(0,7);
			}
			else if(l2==BOSSCHIP)
			{
				resultArrayMark=UnityEngine.Random.Range(7,9);
			}
			expression=expressionArray[resultArrayMark];
			word=StringTable.ExpressionAndWordArray[PlayerPrefs.GetInt("Language"),resultArrayMark];
			// ReplaceWord puts successDepth into the text; for a boss level successDepth is still
			// 0 here.
			word=tf.ReplaceWord(word,successDepth);
		}
		else
		{
			challengeMarkArray=new int[LINENUM,COLUMNNUM];
		}
		if(isBoss){
			// The first boss column packs the relic size as a two-digit number: 23 gives 2 rows
			// and 3 columns.
			int bossStyle=tf.bossArray[level1,0];
			dustLineNum=bossStyle/10;
			dustColumnNum=bossStyle%10;
			dustTime=tf.bossArray[level1,1];
			dustPro3=tf.bossArray[level1,2];
			dustPro2=tf.bossArray[level1,3];
			// Boss levels count down dustTime seconds instead of the normal 120.
			finishTime=System.DateTime.Now.ToFileTime()+10000000*dustTime;
			gameTime=dustTime;
			bossArray=new int[LINENUM,COLUMNNUM];
			InitBossArray();
			// Regenerate until at least one move exists.
			while(!CheckNeedShuffle()){
				InitBossArray();
			}
			// -1 in every cell means no dust is waiting to regrow.
			bossDustTime=new long[LINENUM,COLUMNNUM];
			for(int i=0;i<LINENUM;i++){
				for(int j=0;j<COLUMNNUM;j++){
					bossDustTime[i,j]=-1;
				}
			}
		}
		else{
			InitArray();
			while(!CheckNeedShuffle()){
				InitArray();
			}
		}
		// Stored in minutes so GetGameState can log whole minutes played.
		beginTimeEvaluation=(int)(System.DateTime.Now.ToFileTime()/600000000);
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Returns the live mFall array, not a copy.
	/// </summary>
	public long[,] GetFallArray(){
		return mFall;
	}
	public int GetTotalCoinMark(){
		return totalCoinMark;
	}
	/// <summary>
	/// Returns gameState (0 playing, 1 won, 2 lost, 3 relic found). Each call made while the state
	/// is 1 or 2 also updates the perfect-game counter, adds addCoin to totalCoinMark again when
	/// isDoubleCoin is set, and adds the minutes since construction to the stored
	/// EvaluationShowTimePeriod. These updates are applied again on every such call.
	/// </summary>
	public int GetGameState(){
		if(gameState==1||gameState==2){
			// Consecutive perfect results count up; any imperfect game resets the count to 0.
			if(isPerfect)
				rewardsArray[(int)Tool.RewardsType.PERFECTNUM]++;
			else
				rewardsArray[(int)Tool.RewardsType.PERFECTNUM]=0;
			if(isDoubleCoin)
			{
				// Rearrange and the clear methods have already added every payout to both
				// totalCoinMark and addCoin, so this adds the doubled share.
				totalCoinMark+=addCoin;
				useToolNumArray[(int)Tool.ToolType.DOUBLECOIN]=1;
			}
			if(PlayerPrefs.GetInt("EvaluationShowTimePeriod",0)==0){
				// Minutes elapsed since beginTimeEvaluation, since both values are FileTime
				// divided by 600,000,000.
				int timeSpend=(int)(System.DateTime.Now.ToFileTime()/600000000-beginTimeEvaluation);
				PlayerPrefs.SetInt("EvaluationShowTimePeriod",timeSpend);
			}
			else
			{
				int beforeTime=PlayerPrefs.GetInt("EvaluationShowTimePeriod");
				PlayerPrefs.SetInt("EvaluationShowTimePeriod",(int)(System.DateTime.Now.ToFileTime()/600000000-beginTimeEvaluation+beforeTime));
			}
		}
		return gameState;
	}
	public int[,] GetChallengeMarkArray(){
		return challengeMarkArray;
	}
	/// <summary>
	/// Coins earned in this game, doubled when the double-coin bonus is active.
	/// </summary>
	public int GetAddCoin(){
		if(isDoubleCoin){
			return 2 * addCoin;
		}
		return addCoin;
	}
	/// <summary>
	/// Adds bonuses to comboHitsMark and maps it to a grade from 0 to 5. The bonuses are added to
	/// the field itself, so a second call adds them again.
	/// </summary>
	public int GetGameGrade(){
		int grade=1;
		if(isChallenge){
			// Challenge: 1.5 points per 20 depth, with the division done in integers first.
			// finishDepth 100 gives 100/20 = 5 and 5 * 1.5 = 7.5, truncated after the addition.
			// Beating the stored ChellengeDepth adds 50 more.
			comboHitsMark=(int)(comboHitsMark+finishDepth/20*1.5);
			if(finishDepth>PlayerPrefs.GetInt("ChellengeDepth"))
			{
				comboHitsMark+=50;
			}
		}
		else if(gameState==1){
			comboHitsMark+=40;
		}
		else if(gameState==2&&!isBoss){
			// A lost normal level scales 20 points by progress. successDepth 200 and finishDepth
			// 150 give 20 - (50 * 20 / 200) = 15.
			comboHitsMark=comboHitsMark+20-(successDepth-finishDepth)*20/successDepth;
		}
		if(isBoss){
			// Boss levels count every special made: fire 2, thunder 5, super energy 8 points each.
			comboHitsMark+=makeFireNum*2+makeThunderNum*5+makeSuperEnergyNum*8;
		}
		else{
			// Other modes count only specials beyond an allowance of one fire per 40 depth and one
			// thunder or super energy per 80 depth.
			if((makeFireNum-finishDepth/40)>0){
				comboHitsMark+=(makeFireNum-finishDepth/40);
			}
			if((makeThunderNum-finishDepth/80)>0){
				comboHitsMark+=(makeThunderNum-finishDepth/80);
			}
			if((makeSuperEnergyNum-finishDepth/80)>0){
				comboHitsMark+=(makeSuperEnergyNum-finishDepth/80);
			}
		}
		comboHitsMark+=makeSuperStarNum*30;
		// Each 90-second bonus is worth 30 points and every remaining second 1 point.
		comboHitsMark+=add90TimeNum*30+(int)gameTime;
		// Bands: up to 60 gives 0, 61-80 gives 1, 81-100 gives 2, 101-130 gives 3, 131-160 gives
		// 4, above 160 gives 5.
		if(comboHitsMark<=60){
			grade=0;
		}
		else if(comboHitsMark>60&&comboHitsMark<=80){
			grade=1;
		}
		else if(comboHitsMark>80&&comboHitsMark<=100){
			grade=2;
		}
		else if(comboHitsMark>100&&comboHitsMark<=130){
			grade=3;
		}
		else if(comboHitsMark>130&&comboHitsMark<=160){
			grade=4;
		}
		else{
			grade=5;
		}
		return grade;
	}
	/// <summary>
	/// Read-and-clear: true once after SymbolSuperEnergy has started a sweep.
	/// </summary>
	public bool GetIsHasSuperEnergyExplode(){
		if(isHasSuperEnergyExplode){
			isHasSuperEnergyExplode=false;
			return true;
		}
		else{
			return false;
		}
	}
	public int GetExpression(){
		return expression;
	}
	public string GetWord(){
		return word;
	}
	public int[] GetRewardsArray(){
		return rewardsArray;
	}
	public int[,] GetBossArray(){
		return bossArray;
	}
	/// <summary>
	/// Seconds from construction to the last MakeNewSoil call in challenge mode.
	/// </summary>
	public long GetTimeChallenge(){
		return (finishTimeChallenge-beginTimeChallenge)/10000000;
	}
	public int GetComboHits(){
		return bigComboHits;
	}
	public int GetUseToolNum(){
		return useToolNum;
	}
	public int GetClearSingleMove(){
		return clearSingleMove;
	}
	public int GetShuffleNum(){
		return shuffleSingleMove;
	}
	/// <summary>
	/// Read-and-clear: true once after SetExpressionAndWordArray changed the expression and word.
	/// </summary>
	public bool GetIsChangeWord(){
		if(isChangeWord){
			isChangeWord=false;
			return true;
		}
		else
			return isChangeWord;
	}
	public bool GetIsMakeNewSoil(){
		return isMakeNewSoil;
	}
	public bool GetIsSuperEnergyClearAll(){
		return isSuperEnergyClearAll;
	}
	public int GetMarkChallenge(){
		return markChallenge;
	}
	/// <summary>
	/// On resume the deadline becomes now plus the remaining gameTime, so the paused span is not
	/// counted.
	/// </summary>
	public void SetGamePause(bool pause){
		isGamePause=pause;
		if(!isGamePause){
			finishTime=gameTime*10000000+System.DateTime.Now.ToFileTime();
		}
	}
	/// <summary>
	/// The view calls this once it has shown the super star; the next GetArray runs the explosion.
	/// </summary>
	public void SetIsSuperStarExplodeFalse(){
		isSuperStarExploder=false;
		isSuperStarExploderFinish=true;
	}
	public bool GetIsSuperStarExploder(){
		return isSuperStarExploder;
	}
	public int GetSuccessDepth(){
		return successDepth;
	}
	/// <summary>
	/// Starts the clock from INITGAMETIME plus test time, or for a boss from dustTime plus test
	/// time (gameTime itself stays dustTime). Until this runs, GetArray only returns the board.
	/// </summary>
	public void SetGameBegin(){
		gameTime=INITGAMETIME+addTimeTest;
		finishTime=System.DateTime.Now.ToFileTime()+10000000*gameTime;
		if(isBoss){
			finishTime=System.DateTime.Now.ToFileTime()+10000000*(dustTime+addTimeTest);
			gameTime=dustTime;
		}
		isGameBegin=true;
	}
	/// <summary>
	/// Adds the matches of the last pass to the running cascade total and returns that total.
	/// Returns 0 when no new match was counted since the previous call.
	/// </summary>
	public int GetCurrentComboHits(){
		if(currentComboHits>0)
		{
			currentTotalComboHits+=currentComboHits;
			currentComboHits=0;
			return currentTotalComboHits;
		}
		else{
			return 0;
		}
	}
	/// <summary>
	/// Adds test time in seconds; the deadline becomes now plus gameTime plus all test time added
	/// so far.
	/// </summary>
	public void SetGameTimeTest(int time){
		addTimeTest+=time;
		long addTime=10000000*(gameTime+addTimeTest);
		finishTime=System.DateTime.Now.ToFileTime()+addTime;
	}
	public int GetAdd90TimeNum(){
		return add90TimeNum;
	}
	/// <summary>
	/// Read-and-clear: true once after a swap was reverted.
	/// </summary>
	public bool GetIsRevertMusic(){
		if(isRevertMusic){
			isRevertMusic=false;
			return true;
		}
		else{
			return false;
		}
	}
	/// <summary>
	/// Read-and-clear: true once after each fall pass.
	/// </summary>
	public bool GetIsHasFall(){
		if(isHasFall){
			isHasFall=false;
			return true;
		}
		else
			return false;
	}
	/// <summary>
	/// Advances the game by one step and returns the live board. Only one branch of the long
	/// else-if chain runs per call, in priority order: super star explosion, shuffles,
	/// stalled-board detection, the clear-and-fall cycle, new soil, super energy, swaps and tools.
	/// Many actions take two calls, a flag and then its Finish flag, so at least one returned board
	/// shows the marked cells before the effect removes them.
	/// </summary>
	public long[,] GetArray(){
		if(!isGameBegin){
			return m;
		}
		if(!isGamePause){
			if(gameTime==0){
				// These checks run on every call while gameTime holds the value, so the expression
				// is set again for that whole second.
				SetExpressionAndWordArray(11);//Tool.ExpressionAndWord.ResultCheck want diamond-gameover
			}
			if(gameTime==30){
				SetExpressionAndWordArray(13);//Tool.ExpressionAndWord.StartHurry haste makes waste
			}
			if(gameTime==5){
				SetExpressionAndWordArray(14);//BeforeEnd time is limit
			}
			
			//boss level special
			if(isMakeNewDust)
			{
				// Boss levels: fresh dust is shown for one call, then its marker is dropped.
				// Otherwise the relic is checked and cleared cells may regrow dust.
				isMakeNewDust=false;
				ClearWithNewDust();
			}
			else if(gameState==0&&isBoss)
			{
				// All dust over the relic is gone. State 3 turns into a win once input is open
				// again (see the end of this method).
				if(CheckRelic()){
					gameState=3;
				}
				else{
					SetBossDustTime();
				}
			}
			// Explodes the super star the view just finished showing, then the board falls.
			if(isSuperStarExploderFinish){
				//last super star
				isSuperStarExploderFinish=false;
				ClearSuperStarExplode();
				GetFall();
				isFall=true;
			}
			else if(needShuffleTool){
				// The tool request becomes a shuffle on the next call.
				needShuffleTool=false;
				needShuffle=true;
			}
			else if(needShuffle){
				// Drops the hint, reshuffles until a move exists, then refills and restarts the
				// clock.
				if((lineHint>=0&&lineHint<=(LINENUM-1))&&(columnHint>=0&&columnHint<=(COLUMNNUM-1)))
				{
					m[lineHint,columnHint]&=CLEARWITHHINT;
				}
				ClearHint();
				ShuffleToolEffect();
				while(!CheckNeedShuffle()){
					ShuffleToolEffect();
				}
				needShuffle=false;
				GetFall();
				isFall=true;
				isTimePause=false;
			}
			else if(isAccept&&!CheckNeedShuffle()){
				// Stalled board: whenever input is open and no move exists, a shuffle is scheduled
				// and the clock is frozen.
				needShuffle=true;
				isTimePause=true;
			}
			else if(isWithThunderExplodeBySuper){
				isWithThunderExplodeBySuper=false;
				GetFall();
				isFall=true;
			}
			
			//normal check start
			else if(isRearrange){
				// The board has settled after a fall. A pending super star comes first; otherwise
				// any match is cleared and another fall starts.
				isRearrange=false;
				if(isHasSuperStar){
					isHasSuperStar=false;
					isSuperStarExploder=true;
				}
				else if(check()){
					TotalCheckAndClear();
					GetFall();
					isFall=true;
				}
				else{
					// No matches are left, so the cascade is over. Normal levels try to advance
					// the soil (MakeNewSoil returns 1 for new rows, 2 for a won level, 0 for
					// nothing), then the cascade's combo is scored.
					if(!isBoss){
						int makeSoil=MakeNewSoil();
						if(makeSoil==1)
						{
							isMakeNewSoil=true;
							isTimePause=true;
							
						}
						else if(makeSoil==2){
							gameState=1;
						}
						else{
							isAccept=true;
						}
					}
					else{
						isAccept=true;
					}
					// Voice lines for exactly 5, 10, 20, 30 or 50 matches in one cascade.
					currentTotalComboHits+=currentComboHits;
					if(currentTotalComboHits==5){
						SetExpressionAndWordArray(22);
					}
					else if(currentTotalComboHits==10){
						
						SetExpressionAndWordArray(23);
					}
					else if(currentTotalComboHits==20)
					{
						
						SetExpressionAndWordArray(23);
					}
					else if(currentTotalComboHits==30){
						SetExpressionAndWordArray(25);
					}
					else if(currentTotalComboHits==50){
						SetExpressionAndWordArray(26);
					}
					if(currentTotalComboHits>bigComboHits)
					{
						bigComboHits=currentTotalComboHits;
					}
					// Cascade score grows with the square: 4 matches give (4-1)^2/2 = 4.5,
					// truncated to 4.
					comboHitsMark+=(int)(System.Math.Pow((currentTotalComboHits-1),2)/2);
					currentTotalComboHits=0;
					comboClearDiamondNum=0;
				}
			}
			//need clear after soil make
			else if(isMakeNewSoil){
				// New soil rows have been shown for one call; the next call removes their
				// WITHNEWSOIL marks and reopens input.
				isMakeNewSoil=false;
				isMakeNewSoilFinish=true;
				if(isChallenge)
					ClearShowMark();
			}
			else if(isMakeNewSoilFinish){
				isMakeNewSoilFinish=false;
				ClearWithNewSoil();
				isAccept=true;
				isTimePause=false;
			}
			//super energy condition
			else if(isSuperEnergyRearrange){
				// The super energy sweep is shown for one call, then cleared and refilled.
				isSuperEnergyRearrange=false;
				isSuperEnergyingFinish=true;
			}
			else if(isSuperEnergyingFinish){
				isSuperEnergyingFinish=false;
				ClearSuperEnergy();
				isSuperEnergySecondClear=false;
				GetFall();
				isFall=true;
			}
			else if(isSuperEnergyClearAllFinish){
				// After a double super energy swap: build a fresh board into mFall, empty m, and
				// let the fall copy it in. The clock stays paused until SetAddTime(2).
				isSuperEnergyClearAllFinish=false;
				//new and clear again
				GetFallFromArray();
				ClearAllArray();
				isClearAllArray=true;
				isFall=true;
			}
			else if(isFall){
				// Fall pass. Gravity is applied and cells are refilled from mFall, then broken
				// soil or dust and pending clear marks are resolved. If anything was removed,
				// GetFall prepares new diamonds and another fall follows; otherwise the settled
				// board is checked for matches.
				interlinkOrder=0;
				isFall=false;
				
				isHasFall=true;
				Rearrange();
				bool fall=false;
				
				if(isBoss)
				{
					ClearWithDustFall();
				}
				else{
					// Released relics leave holes, so another fall is needed.
					if(ClearWithFallSoil())
					{
						fall=true;
						isFall=true;
					}
				}
				
				if(ClearShrinkAndRare())
				{
					fall=true;
					isFall=true;
				}
				if(fall)
				{
					fall=false;
					
					GetFall();
					isFall=true;
				}
				else{
					isRearrange=true;
				}
			}
			//swap condition
			else if(jumpChangeBegin){
				// Jump-change tool: the first tap is shown for one call, then its WITHJUMP mark is
				// removed.
				jumpChangeBegin=false;
				jumpChangeBeginFinish=true;
			}
			else if(jumpChangeBeginFinish){
				jumpChangeBeginFinish=false;
				m[lineJump1,columnJump1]&=CLEARWITHJUMP;
				
			}
			else if(isJumpChangeSingleMove)
			{
				isJumpChangeSingleMove=false;
				isJumpChangeSingleMoveFinish=true;
			}
			else if(isJumpChangeSingleMoveFinish){
				// Second tap: both cells are marked as a swap for one call, then swapped. Unlike a
				// normal swap, a move that makes no match is kept.
				isJumpChangeSingleMoveFinish=false;
				m[line2,column2]&=CLEARWITHJUMP;
				
				m[line1,column1]=m[line1,column1]&CLEARWITHCHANGE|WITHCHANGE;
				m[line2,column2]=m[line2,column2]&CLEARWITHCHANGE|WITHCHANGE;
				isJumpChangeSingleMoveChangeFinish=true;
			}
			else if(isJumpChangeSingleMoveChangeFinish){
				isJumpChangeSingleMoveChangeFinish=false;
				m[line1,column1]=m[line1,column1]&CLEARWITHCHANGE;
				m[line2,column2]=m[line2,column2]&CLEARWITHCHANGE;
				
				long temp=m[line1,column1];
				m[line1,column1]=m[line2,column2];
				m[line2,column2]=temp;
				// Without a match, input reopens with the cells swapped; otherwise clearing
				// starts.
				if(!check()){
					isAccept=true;
				}
				else{
					
					isCanClear=true;
				}
				
				
			}
			
			
			else if(isChange){
				// Normal swap: the marks are shown for one call, then the cells are exchanged.
				isChange=false;
				isChangeFinish=true;
			}
			else if(isChangeFinish){
				isChangeFinish=false;
				long temp=m[line1,column1];
				m[line1,column1]=m[line2,column2];
				m[line2,column2]=temp;
				
				m[line1,column1]&=CLEARWITHCHANGE;
				m[line2,column2]&=CLEARWITHCHANGE;
				
				// Without a match the swap is undone and WITHCHANGE stays on both cells for the
				// next returned board; isRevert removes the marks one call later.
				if(!check()){
					long tempRevert=m[line1,column1];
					m[line1,column1]=m[line2,column2];
					m[line2,column2]=tempRevert;
					m[line1,column1]|=WITHCHANGE;
					m[line2,column2]|=WITHCHANGE;
					isRevert=true;
				}
				else{
					
					isCanClear=true;
				}
				
			}
			else if(isCanClear){
				// A fresh move starts a new cascade, so the combo counters restart before
				// clearing.
				isCanClear=false;
				if(check()){
					currentComboHits=0;
					currentTotalComboHits=0;
					
					TotalCheckAndClear();
					GetFall();
					isFall=true;
				}
				else{
					isAccept=true;
				}
			}
			//bad action
			else if(isRevert){
				// A reverted swap loses the perfect rating.
				isPerfect=false;
				m[line1,column1]&=CLEARWITHCHANGE;
				m[line2,column2]&=CLEARWITHCHANGE;
				isRevertMusic=true;
				isRevert=false;
				isAccept=true;
			}
			
			//tool effect
			else if(isUseMagicalTool){
				isUseMagicalTool=false;
				isUseMagicalToolFinish=true;
			}
			else if(isUseMagicalToolFinish){
				// Magical tool: the new specials are shown for one call, then their marks go and
				// the board is checked as if settled.
				isUseMagicalToolFinish=false;
				ClearWithMagical();
				isRearrange=true;
			}
			else if(isUseDetonatorTool)
			{
				isUseDetonatorTool=false;
				isUseDetonatorToolFinish=true;
			}
			else if(isUseDetonatorToolFinish)
			{
				// Detonator: all marked specials fire at once, then the board falls.
				isUseDetonatorToolFinish=false;
				DetonatorToolEffect();
				GetFall();
				isFall=true;
			}
			else if(isClearDiamondSingleMoveBegin)
			{
				isClearDiamondSingleMoveBegin=false;
				isClearDiamondSingleMoveBeginFinish=true;
			}
			else if(isClearDiamondSingleMoveBeginFinish)
			{
				// Clear tool: the chosen cell is removed and the board falls.
				isClearDiamondSingleMoveBeginFinish=false;
				ClearDiamondSingleMove(lineClear,columnClear);
				GetFall();
				isFall=true;
			}
			//State condition
			if(gameState==3)
			{
				// A found relic becomes a win once the current resolution has ended and input is
				// open.
				if(isAccept){
					isAccept=false;
					gameState=1;
				}
			}
			
			// Time running out ends the game only when no resolution is in progress, that is, when
			// input is open.
			if(gameTime==0)
			{
				if(isAccept){
					isAccept=false;
					gameState=2;
				}
			}
			// Won or lost: input stays closed and any pending swap marks are dropped. In state 1
			// the success expression is set again on every call.
			if(gameState==1){
				isAccept=false;
				if((line1>=0&&line1<=(LINENUM-1))&&(column1>=0&&column1<=(COLUMNNUM-1)))
					m[line1,column1]&=CLEARWITHCHANGE;
				if((line2>=0&&line2<=(LINENUM-1))&&(column2>=0&&column2<=(COLUMNNUM-1)))
					m[line2,column2]&=CLEARWITHCHANGE;
				if(!isPrint){
					print("game sucess");
					isPrint=true;
				}
				SetExpressionAndWordArray(12);//Tool.ExpressionAndWord.Success
			}
			else if(gameState==2){
				isAccept=false;
				if((line1>=0&&line1<=(LINENUM-1))&&(column1>=0&&column1<=(COLUMNNUM-1)))
					m[line1,column1]&=CLEARWITHCHANGE;
				if((line2>=0&&line2<=(LINENUM-1))&&(column2>=0&&column2<=(COLUMNNUM-1)))
					m[line2,column2]&=CLEARWITHCHANGE;
				if(!isPrint){
					print("game over");
					isPrint=true;
				}
			}
		}
		return m;
	}
	/// <summary>
	/// Looks up the expression and the localized text by the same event index; the language comes
	/// from the Language PlayerPrefs key.
	/// </summary>
	private void SetExpressionAndWordArray(int e){
		expression=expressionArray[e];
		word=StringTable.ExpressionAndWordArray[PlayerPrefs.GetInt("Language"),e];
		isChangeWord=true;
	}
	/// <summary>
	/// Removes every challenge score mark from the board.
	/// </summary>
	private void ClearShowMark(){
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				m[i,j]&=CLEARWITHSHOWCHALLENGEMARK;
			}
		}
	}
	/// <summary>
	/// True when no dust remains on any cell of the relic rectangle placed by InitBossArray.
	/// </summary>
	private bool CheckRelic(){
		for(int i=beginDustL;i<(beginDustL+dustLineNum);i++){
			for(int j=beginDustC;j<(beginDustC+dustColumnNum);j++){
				if((bossArray[i,j]&GETDUSTSHAPE)!=0){
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Regrows dust on cells cleared more than 20 seconds ago: level 3 with the dustPro3 chance,
	/// else level 2 with dustPro2, else level 1. The cell is flagged WITHNEWDUST and its stamp
	/// reset. Cells that still hold dust, or have no stamp, get -1.
	/// </summary>
	private void SetBossDustTime(){
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if(bossDustTime[i,j]>0&&((bossArray[i,j]&GETDUSTSHAPE)==0)){
					// A tick difference divided by 10,000,000 gives seconds.
					if((System.DateTime.Now.ToFileTime()-bossDustTime[i,j])/10000000>20){
						if(Pro(dustPro3))
						{
							bossArray[i,j]|=DUST3;
						}
						else if(Pro(dustPro2))
						{
							bossArray[i,j]|=DUST2;
						}
						else
						{
							bossArray[i,j]|=DUST1;
						}
						bossDustTime[i,j]=-1;
						bossArray[i,j]|=WITHNEWDUST;
						isMakeNewDust=true;
					}
				}
				else{
					bossDustTime[i,j]=-1;
				}
			}
		}
	}
	/// <summary>
	/// Removes the WITHNEWDUST marks after they have been shown.
	/// </summary>
	private void ClearWithNewDust(){
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				bossArray[i,j]&=CLEARWITHNEWDUST;
			}
		}
	}
	/// <summary>
	/// Every super star on the board explodes. Its flag is cleared first, so a chained explosion
	/// does not trigger it a second time.
	/// </summary>
	private void ClearSuperStarExplode(){
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if((m[i,j]&WITHSUPERSTAR)==WITHSUPERSTAR){
					m[i,j]=m[i,j]&CLEARWITHSUPERSTAR;
					SymbolSuperStarExplode(i,j);
				}
			}
		}
	}
	/// <summary>
	/// Clears the three full rows line-1 to line+1 and the three full columns column-1 to column+1
	/// with damage SUPERSTARVALUE (4). Stars inside the area explode recursively, and each star's
	/// flag is removed before its call, which bounds the recursion. Row or column indices outside
	/// the board fail the range test and are skipped.
	/// </summary>
	private void SymbolSuperStarExplode(int line,int column){
		for(int i=line-1;i<LINENUM&&i<=line+1;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if(((i>=0&&i<LINENUM)&&(j>=0&&j<COLUMNNUM))){
					if((m[i,j]&WITHSUPERSTAR)==WITHSUPERSTAR){
						m[i,j]=m[i,j]&CLEARWITHSUPERSTAR;
						SymbolSuperStarExplode(i,j);
					}
					ClearSoilAndDiamond(SUPERSTARVALUE,i,j);
				}
			}
		}
		for(int j=column-1;j<COLUMNNUM&&j<=column+1;j++){
			for(int i=0;i<LINENUM;i++){
				if(((i>=0&&i<LINENUM)&&(j>=0&&j<COLUMNNUM))){
					if((m[i,j]&WITHSUPERSTAR)==WITHSUPERSTAR){
						m[i,j]=m[i,j]&CLEARWITHSUPERSTAR;
						SymbolSuperStarExplode(i,j);
					}
					ClearSoilAndDiamond(SUPERSTARVALUE,i,j);
				}
			}
		}
	}
	/// <summary>
	/// Read-and-clear of the pending time bonus (1 or 2), so the view sees each bonus once.
	/// </summary>
	public int GetAddTimeStatus(){
		if(addTimeStatus!=0)
		{
			int status=addTimeStatus;
			addTimeStatus=0;
			return status;
		}
		else{
			return addTimeStatus;
		}
	}
	/// <summary>
	/// The view confirms a bonus, and GetGameTime then adds 31 s for 1 or 91 s for 2. Confirming 2
	/// also ends the time pause left by a board-wide clear.
	/// </summary>
	public void SetAddTime(int status){
		if(status==1)
		{
			addTimeStatusFinish=1;
		}
		else if(status==2){
			addTimeStatusFinish=2;
			if(isClearAllArray)
			{
				isClearAllArray=false;
				isTimePause=false;
			}
		}
	}
	/// <summary>
	/// Counts empty soil rows from row NORMALLINENUM down, stopping at the first row that holds
	/// soil (shape 9 or more). Two or three rows count as 2 and add 20 depth with time bonus 1;
	/// four rows add 40 depth, time bonus 2 and one add90TimeNum. Returns 2 when a normal level
	/// reaches successDepth, 1 after shifting the board up and generating new soil rows, and 0
	/// otherwise.
	/// </summary>
	private int MakeNewSoil(){
		newSoilLineNum=0;
		bool makeNew=true;
		// makeNew turns false at the first row with soil, which ends the count.
		for(int i=NORMALLINENUM;i<LINENUM&&makeNew;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if(((m[i,j]&(GETSHAPE))>=SOIL1DIAMOND))
				{
					makeNew=false;
					break;
				}
			}
			if(makeNew){
				newSoilLineNum++;
			}
		}
		
		// With rows 4 and 5 empty and row 6 holding soil, newSoilLineNum is 2 and finishDepth
		// grows by 20.
		if(newSoilLineNum==2){
			finishDepth+=newSoilLineNum*10;
			// A normal level ends as soon as the depth target is reached, and the rows are not
			// shifted.
			if(!isChallenge&&finishDepth>=successDepth){
				return 2;
			}
			else{
				addTimeStatus=1;
				SetExpressionAndWordArray(9);//Tool.ExpressionAndWord.TwoSoil
			}
		}
		else if(newSoilLineNum==3){
			// Three rows are capped to two, so only two rows are shifted.
			newSoilLineNum=2;
			finishDepth+=newSoilLineNum*10;
			if(!isChallenge&&finishDepth>=successDepth){
				return 2;
			}
			else{
				addTimeStatus=1;
				SetExpressionAndWordArray(9);//Tool.ExpressionAndWord.TwoSoil
			}
		}
		else if(newSoilLineNum==4){
			finishDepth+=newSoilLineNum*10;
			if(!isChallenge&&finishDepth>=successDepth){
				return 2;
			}
			else{
				addTimeStatus=2;
				add90TimeNum++;
				SetExpressionAndWordArray(10);//Tool.ExpressionAndWord.FourSoil
			}
		}
		// The challenge finish stamp is refreshed on every call, even when no rows are added.
		if(isChallenge){
			finishTimeChallenge=System.DateTime.Now.ToFileTime();	
		}
		if(newSoilLineNum>1)
			depthAddChallenge+=newSoilLineNum*10;
		// Every 100 depth gained refills one shuffle use and one clear use, each up to 5.
		if(depthAddChallenge>=100)
		{
			if(shuffleSingleMove<5)
				shuffleSingleMove++;
			if(clearSingleMove<5)
				clearSingleMove++;
			depthAddChallenge-=100;
		}
		if(!isChallenge&&!isBoss){
			// Progress voice lines at exactly half, exactly three quarters, or exactly 20 short of
			// successDepth.
			if(finishDepth==successDepth/2){
				SetExpressionAndWordArray(19);//	HalfwayThere yet at halfway
			}
			else if(finishDepth==(successDepth*3/4)){
				SetExpressionAndWordArray(20);//ThreeQuarters there
			}
			else if(successDepth-finishDepth==20)
			{
				SetExpressionAndWordArray(21);//NearingFinish
			}
		}
		
		if(newSoilLineNum>1)
		{
			if(isChallenge){
				// The challenge score for the new depth is shown on cell (4,4).
				int s=CountChallenge(20,(finishDepth-20)*10,0);
				this.m[4,4]=this.m[4,4]|WITHSHOWCHALLENGEMARK;
				challengeMarkArray[4,4]=s;
			}
			// Every row moves up by newSoilLineNum and the top rows are dropped. With 2 rows, rows
			// 0-5 receive rows 2-7.
			for(int i=0;i<LINENUM-newSoilLineNum;i++)
			{
				for(int j=0;j<COLUMNNUM;j++)
				{
					m[i,j]=m[i+newSoilLineNum,j];
				}
			}
			
			// Fills the freed bottom rows in pairs, because InitSoil writes rows i and i+1: 2 rows
			// take one call (i=6) and 4 rows two calls (i=4 and 6). The soilNum value passed in
			// becomes WITHRELIC when it is 0 and grows by WITHRELIC per pair.
			for(int i=LINENUM-newSoilLineNum;i<(LINENUM-1);i+=2)
			{
				if(soilNum==0){
					soilNum=WITHRELIC;
				}
				InitSoil(true,i,0,LINENUM,soilNum);
				soilNum+=WITHRELIC;
			}
			return 1;
		}
		else
			return 0;
	}
	/// <summary>
	/// Counts non-soil cells in the two bottom rows.
	/// </summary>
	private int GetSoilNum(){
		int num=0;
		for(int i=NORMALLINENUM+2;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if(((m[i,j]&GETSHAPE)<SOIL1DIAMOND)){
					num++;
				}
			}
		}
		return num;
	}
	/// <summary>
	/// Called after the view has played the double super energy effect; the next GetArray rebuilds
	/// the board.
	/// </summary>
	public void SetIsSuperEnergyClearAllFalse(){
		isSuperEnergyClearAll=false;
		isSuperEnergyClearAllFinish=true;
	}
	/// <summary>
	/// Drops the WITHNEWSOIL marks from the rows MakeNewSoil just generated.
	/// </summary>
	private void ClearWithNewSoil(){
		for(int i=LINENUM-newSoilLineNum;i<LINENUM;i++){
			
			for(int j=0;j<COLUMNNUM;j++)
			{
				m[i,j]&=CLEARWITHNEWSOIL;
			}
		}
	}
	/// <summary>
	/// Reports whether a selection highlight has been removed.
	/// </summary>
	public bool GetStopRotate(){
		return stopRotate;
	}
	/// <summary>
	/// Handles a tap on a cell. Taps are ignored before the game starts, while input is closed,
	/// outside the board, or on soil (shape above SUPERENERGYDIAMOND). An armed tool takes the tap
	/// first; otherwise a tap next to the selected cell starts a swap, and any other tap moves the
	/// selection.
	/// </summary>
	public void AcceptPosition(int line,int column)
	{
		if(!isGameBegin){
			return;
		}
		if(isAccept){
			if(line<0||line>=LINENUM||column<0||column>=COLUMNNUM)
				return ;
			if((line>=0&&line<=(LINENUM-1))&&(column>=0&&column<=(COLUMNNUM-1)))
				if((m[line,column]&GETSHAPE)>SUPERENERGYDIAMOND){
					return ;
				}
			if((lineHint>=0&&lineHint<=(LINENUM-1))&&(columnHint>=0&&columnHint<=(COLUMNNUM-1)))
			{
				m[lineHint,columnHint]&=CLEARWITHHINT;
			}
			ClearHint();
			// Clear tool: the target is marked and the two-step removal starts in GetArray; any
			// selection highlight is dropped.
			if(isClearDiamondSingleMove){
				if((m[line,column]&GETSHAPE)>SUPERENERGYDIAMOND){
					return ;
				}
				if((lineRotate>=0&&lineRotate<=(LINENUM-1))&&(columnRotate>=0&&columnRotate<=(COLUMNNUM-1)))
				{
					m[lineRotate,columnRotate]&=CLEARWITHROTATE;
					stopRotate=true;
					lineRotate=-2;
					columnRotate=-2;
				}
				lineClear=line;
				columnClear=column;
				m[line,column]|=WITHCLEARSINGLEMOVE;
				
				
				isClearDiamondSingleMove=false;
				isClearDiamondSingleMoveBegin=true;
				return;
			}
			else if(isJumpChangeSingleMoveSecond&&lineRotate==line&&columnRotate==column){
				return ;
			}
			else if(isJumpChangeSingleMoveFirst)
			{
				if((m[line,column]&(GETSHAPE))>SUPERENERGYDIAMOND)
				{
					return;
				}
				isJumpChangeSingleMoveFirst=false;
				isJumpChangeSingleMoveSecond=true;
				if((lineRotate>=0&&lineRotate<=(LINENUM-1))&&(columnRotate>=0&&columnRotate<=(COLUMNNUM-1)))
				{
					m[lineRotate,columnRotate]&=CLEARWITHROTATE;
					stopRotate=true;
					lineRotate=-2;
					columnRotate=-2;
				}
				isAccept=true;
				lineRotate=line;
				columnRotate=column;
				lineJump1=line;
				columnJump1=column;
				m[lineRotate,columnRotate]|=WITHJUMP;
				jumpChangeBegin=true;
				return ;
			}
			else if(isJumpChangeSingleMoveSecond){
				isJumpChangeSingleMoveSecond=false;
				line1=lineRotate;
				column1=columnRotate;
				line2=line;
				column2=column;
				if((lineRotate>=0&&lineRotate<=(LINENUM-1))&&(columnRotate>=0&&columnRotate<=(COLUMNNUM-1)))
				{
					m[lineRotate,columnRotate]&=CLEARWITHROTATE;
					stopRotate=true;
					lineRotate=-2;
					columnRotate=-2;
				}
				m[line1,column1]&=CLEARWITHJUMP;
				m[line2,column2]|=WITHJUMP;
				isJumpChangeSingleMove=true;
				return;
				
			}
			// Input closes here and reopens below only when the tap merely moves the selection.
			isAccept=false;
			// Adjacent means the same row with columns 1 apart, or the same column with rows 1
			// apart; the -2 sentinel never passes.
			if((lineRotate==line&&(System.Math.Abs(columnRotate-column))==1)||(columnRotate==column&&(Mathf.Abs(lineRotate-line))==1)){
				if((lineRotate>=0&&lineRotate<=(LINENUM-1))&&(columnRotate>=0&&columnRotate<=(COLUMNNUM-1)))
				{
					m[lineRotate,columnRotate]&=CLEARWITHROTATE;
					stopRotate=true;
				}
				line1=lineRotate;
				column1=columnRotate;
				line2=line;
				column2=column;
				lineRotate=-2;
				columnRotate=-2;
				// Two super energy diamonds: the whole board is cleared, through
				// SetIsSuperEnergyClearAllFalse and GetArray, with the clock paused.
				if((m[line1,column1]&WITHSUPERENERGY)==WITHSUPERENERGY&&(m[line2,column2]&WITHSUPERENERGY)==WITHSUPERENERGY){
					for(int i=0;i<SUPERENERGYDIAMOND-1;i++){
						superEnergyType[i]=false;
					}
					isSuperEnergyClearAll=true;
					isTimePause=true;
				}
				else if((m[line1,column1]&WITHSUPERENERGY)==WITHSUPERENERGY){
					for(int i=0;i<SUPERENERGYDIAMOND-1;i++){
						superEnergyType[i]=false;
					}
					SymbolSuperEnergy(m[line2,column2]&(GETSHAPE),line1,column1);
					isSuperEnergyRearrange=true;
				}
				else if((m[line2,column2]&WITHSUPERENERGY)==WITHSUPERENERGY)
				{
					for(int i=0;i<SUPERENERGYDIAMOND-1;i++){
						superEnergyType[i]=false;
					}
					SymbolSuperEnergy(m[line1,column1]&(GETSHAPE),line2,column2);
					isSuperEnergyRearrange=true;
				}
				else{
					// Ordinary swap: both cells are marked WITHCHANGE, and GetArray exchanges them
					// over the next calls.
					m[line1,column1]|=WITHCHANGE;
					m[line2,column2]|=WITHCHANGE;
					isChange=true;
				}
			}
			else{
				// Not adjacent: the tap becomes the new selection and input stays open.
				isAccept=true;
				if((lineRotate>=0&&lineRotate<=(LINENUM-1))&&(columnRotate>=0&&columnRotate<=(COLUMNNUM-1)))
				{
					m[lineRotate,columnRotate]&=CLEARWITHROTATE;
					stopRotate=true;
				}
				lineRotate=line;
				columnRotate=column;
				m[lineRotate,columnRotate]|=WITHROTATE;
			}
		}
	}
	/// <summary>
	/// Debug dump: one printed line per row, with cells as hex values separated by commas.
	/// </summary>
	private void OutArray(){
		for(int i=0;i<LINENUM;i++)
		{
			string s1=string.Empty;
			for(int j=0;j<COLUMNNUM;j++)
			{
				s1=s1+","+m[i,j].ToString("x");
			}
			MonoBehaviour.print(s1);
		}
	}
	/// <summary>
	/// Maps a row 0-7 to its value in bits 36-39 (3 gives 0x3000000000); any other value gives 0.
	/// </summary>
	private long SetShrinkLine(int lineCheck)
	{
		long effect=0;
		switch(lineCheck){
		case 0:
			effect=SHRINKCENTERLINE0;
			break;
		case 1:
			effect=SHRINKCENTERLINE1;
			break;
		case 2:
			effect=SHRINKCENTERLINE2;
			break;
		case 3:
			effect=SHRINKCENTERLINE3;
			break;
		case 4:
			effect=SHRINKCENTERLINE4;
			break;
		case 5:
			effect=SHRINKCENTERLINE5;
			break;
		case 6:
			effect=SHRINKCENTERLINE6;
			break;
		case 7:
			effect=SHRINKCENTERLINE7;
			break;
		}
		return effect;
	}
	/// <summary>
	/// Maps a column 0-7 to its value in bits 40-43 (2 gives 0x020000000000); any other value gives
	/// 0.
	/// </summary>
	private long SetShrinkColumn(int columnCheck)
	{
		long effect=0;
		switch(columnCheck){
		case 0:
			effect=SHRINKCENTERCOLUMN0;
			break;
		case 1:
			effect=SHRINKCENTERCOLUMN1;
			break;
		case 2:
			effect=SHRINKCENTERCOLUMN2;
			break;
		case 3:
			effect=SHRINKCENTERCOLUMN3;
			break;
		case 4:
			effect=SHRINKCENTERCOLUMN4;
			break;
		case 5:
			effect=SHRINKCENTERCOLUMN5;
			break;
		case 6:
			effect=SHRINKCENTERCOLUMN6;
			break;
		case 7:
			effect=SHRINKCENTERCOLUMN7;
			break;
		}
		return effect;
	}
	/// <summary>
	/// Marks the cells of a match of four or more found by TotalCheckAndClear, with f naming the
	/// pattern. Members get SHRINKMEMBER plus the row and column fields, and the center gets
	/// SHRINKCENTER and its new special. No bounds are checked here, so the caller must already
	/// have tested every offset; the make* counters feed GetGameGrade.
	/// </summary>
	private void shrink(int f,int lineCheck,int columnCheck)
	{
		long lineEffect=0;
		long columnEffect=0;
		//horizon			
		switch(f)
		{
		// Five in a row at columns j to j+4: the middle cell becomes a super energy diamond.
		case 1:
			//4 line
			//4 column
			//horizon
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+3]=this.m[lineCheck,columnCheck+3]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+4]=this.m[lineCheck,columnCheck+4]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=(this.m[lineCheck,columnCheck+2]&CLEARSHAPE)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
			superEnergyDiamondNum+=1;
			makeSuperEnergyNum++;
			break;
		// Four in a row: fire goes on j+1 if the swap's first cell was in that column, otherwise
		// on j+2.
		case 2:
			//4 line
			//3 column
			lineEffect=SetShrinkLine(lineCheck);
			if(columnCheck+1==column1)
			{
				columnEffect=SetShrinkColumn(columnCheck+1);
				this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKCENTER;
				this.m[lineCheck,columnCheck+1]|=WITHFIRE;
				this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			}
			else{
				columnEffect=SetShrinkColumn(columnCheck+2);
				this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
				this.m[lineCheck,columnCheck+2]|=WITHFIRE;
				this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			}
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+3]=this.m[lineCheck,columnCheck+3]|SHRINKMEMBER|lineEffect|columnEffect;
			makeFireNum++;
			break;
		// A row of three with a column of three going down from its left end; the corner gets
		// thunder.
		case 3:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck);
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck]=this.m[lineCheck+1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck]=this.m[lineCheck+2,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKCENTER;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|WITHTHUNDER;
			makeThunderNum++;
			break;
		// The same with the column going up from the left end.
		case 4:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck);
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck]=this.m[lineCheck-1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-2,columnCheck]=this.m[lineCheck-2,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKCENTER;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|WITHTHUNDER;
			makeThunderNum++;
			break;
		// Column going down from the middle cell.
		case 5:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+1);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck+1]=this.m[lineCheck+1,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck+1]=this.m[lineCheck+2,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHTHUNDER;
			makeThunderNum++;
			break;
		// Column going up from the middle cell.
		case 6:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+1);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck+1]=this.m[lineCheck-1,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-2,columnCheck+1]=this.m[lineCheck-2,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHTHUNDER;
			makeThunderNum++;
			break;
		// Column going down from the right end.
		case 7:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck+2]=this.m[lineCheck+1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck+2]=this.m[lineCheck+2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			makeThunderNum++;
			break;
		// Column going up from the right end.
		case 8:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck+2]=this.m[lineCheck-1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-2,columnCheck+2]=this.m[lineCheck-2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			makeThunderNum++;
			break;
			//vertical
		case 10:
			//4 line
			//horizon
			lineEffect=SetShrinkLine(lineCheck+2);
			// Five in a column: the middle cell, row i+2, becomes super energy.
			columnEffect=SetShrinkColumn(columnCheck);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck]=this.m[lineCheck+1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+3,columnCheck]=this.m[lineCheck+3,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+4,columnCheck]|=SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck]=this.m[lineCheck+2,columnCheck]|SHRINKCENTER;
			this.m[lineCheck+2,columnCheck]=(this.m[lineCheck+2,columnCheck]&CLEARSHAPE)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
			superEnergyDiamondNum+=1;
			makeSuperEnergyNum++;
			break;
		// Four in a column: fire goes on row i+1 if the swap's first cell is on that row,
		// otherwise on row i+2.
		case 11:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck+1);
			if(lineCheck+1==line1)
			{
				columnEffect=SetShrinkColumn(columnCheck);
				this.m[lineCheck+1,columnCheck]=this.m[lineCheck+1,columnCheck]|SHRINKCENTER;
				this.m[lineCheck+1,columnCheck]|=WITHFIRE;
				this.m[lineCheck+2,columnCheck]=this.m[lineCheck+2,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			}
			else{
				lineEffect=SetShrinkLine(lineCheck+2);
				columnEffect=SetShrinkColumn(columnCheck);
				this.m[lineCheck+2,columnCheck]=this.m[lineCheck+2,columnCheck]|SHRINKCENTER;
				this.m[lineCheck+2,columnCheck]|=WITHFIRE;
				this.m[lineCheck+1,columnCheck]=this.m[lineCheck+1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			}
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+3,columnCheck]=this.m[lineCheck+3,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			makeFireNum++;
			break;
		// A column i-1 to i+1 crossing the left end of the row; thunder at the crossing.
		case 12:
			//3 line
			//3 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck);
			this.m[lineCheck-1,columnCheck]=this.m[lineCheck-1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck]=this.m[lineCheck+1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKCENTER;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|WITHTHUNDER;
			makeThunderNum++;
			break;
		// A column i-1 to i+1 crossing the right end of the row.
		case 13:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck+2]=this.m[lineCheck-1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck+2]=this.m[lineCheck+1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			makeThunderNum++;
			break;
		// Five in a row with two more cells above the middle: thunder at the middle and super
		// energy at j+1.
		case 17:
			//6 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+3]=this.m[lineCheck,columnCheck+3]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+4]=this.m[lineCheck,columnCheck+4]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck+2]=this.m[lineCheck-1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-2,columnCheck+2]=this.m[lineCheck-2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			this.m[lineCheck,columnCheck+1]=(this.m[lineCheck,columnCheck+1]&CLEARSHAPE)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
			superEnergyDiamondNum+=1;
			makeThunderNum++;
			makeSuperEnergyNum++;
			break;
		// The same with the two cells below; super energy at j+3.
		case 18:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck+2]=this.m[lineCheck+1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck+2]=this.m[lineCheck+2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+4]=this.m[lineCheck,columnCheck+4]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			this.m[lineCheck,columnCheck+3]=(this.m[lineCheck,columnCheck+3]&CLEARSHAPE)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
			superEnergyDiamondNum+=1;
			makeThunderNum++;
			makeSuperEnergyNum++;
			break;
		// A row of three with a five-cell column through its right end: thunder at the crossing
		// and super energy just above it.
		case 19:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck-2,columnCheck+2]=this.m[lineCheck-2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck+2]=this.m[lineCheck+2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck+2]=this.m[lineCheck+1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			this.m[lineCheck-1,columnCheck+2]=(this.m[lineCheck-1,columnCheck+2]&CLEARSHAPE)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
			superEnergyDiamondNum+=1;
			makeThunderNum++;
			makeSuperEnergyNum++;
			break;
		// A row of three with a five-cell column through its left end: thunder at the crossing and
		// super energy just below it.
		case 20:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck);
			this.m[lineCheck+2,columnCheck]=this.m[lineCheck+2,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-2,columnCheck]=this.m[lineCheck-2,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck]=this.m[lineCheck-1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKCENTER;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|WITHTHUNDER;
			this.m[lineCheck+1,columnCheck]=(this.m[lineCheck+1,columnCheck]&CLEARSHAPE)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
			superEnergyDiamondNum+=1;
			makeThunderNum++;
			makeSuperEnergyNum++;
			break;
		// Four in a row with two more cells below the second cell: thunder at the junction and
		// fire just below it.
		case 21:
			//4 line
			//3 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+1);
			this.m[lineCheck+2,columnCheck+1]=this.m[lineCheck+2,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+3]=this.m[lineCheck,columnCheck+3]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHTHUNDER;
			this.m[lineCheck+1,columnCheck+1]=this.m[lineCheck+1,columnCheck+1]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		// The same with the two cells above the second cell.
		case 22:
			//4 line
			//3 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+1);
			this.m[lineCheck-2,columnCheck+1]=this.m[lineCheck-2,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+3]=this.m[lineCheck,columnCheck+3]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHTHUNDER;
			this.m[lineCheck-1,columnCheck+1]=this.m[lineCheck-1,columnCheck+1]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		// Two cells below the third cell.
		case 23:
			//4 line
			//3 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck+2,columnCheck+2]=this.m[lineCheck+2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+3]=this.m[lineCheck,columnCheck+3]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			this.m[lineCheck+1,columnCheck+2]=this.m[lineCheck+1,columnCheck+2]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		// Two cells above the third cell.
		case 24:
			//4 line
			//3 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck-2,columnCheck+2]=this.m[lineCheck-2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+3]=this.m[lineCheck,columnCheck+3]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			this.m[lineCheck-1,columnCheck+2]=this.m[lineCheck-1,columnCheck+2]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		// A four-cell column, rows i-1 to i+2, through the left end: thunder at the crossing and
		// fire on the next cell of the row.
		case 25:
			//3 line
			//4 column
			//vertical
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck);
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck]=this.m[lineCheck-1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck]=this.m[lineCheck+1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck]=this.m[lineCheck+2,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKCENTER;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|WITHTHUNDER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		// A column of rows i-2 to i+1 through the left end, with the same specials.
		case 26:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck);
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck]=this.m[lineCheck-1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck]=this.m[lineCheck+1,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-2,columnCheck]=this.m[lineCheck-2,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKCENTER;
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|WITHTHUNDER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		// A column of rows i-1 to i+2 through the right end; fire on j+1.
		case 27:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck+2]=this.m[lineCheck-1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck+2]=this.m[lineCheck+1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+2,columnCheck+2]=this.m[lineCheck+2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		// A column of rows i-2 to i+1 through the right end; fire on j+1.
		case 28:
			//3 line
			//4 column
			lineEffect=SetShrinkLine(lineCheck);
			columnEffect=SetShrinkColumn(columnCheck+2);
			this.m[lineCheck,columnCheck]=this.m[lineCheck,columnCheck]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-2,columnCheck+2]=this.m[lineCheck-2,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck-1,columnCheck+2]=this.m[lineCheck-1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck+1,columnCheck+2]=this.m[lineCheck+1,columnCheck+2]|SHRINKMEMBER|lineEffect|columnEffect;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|SHRINKCENTER;
			this.m[lineCheck,columnCheck+2]=this.m[lineCheck,columnCheck+2]|WITHTHUNDER;
			this.m[lineCheck,columnCheck+1]=this.m[lineCheck,columnCheck+1]|WITHFIRE;
			makeThunderNum++;
			makeFireNum++;
			break;
		}
	}
	/// <summary>
	/// Marks a run of num cells in a row. The cell at column+num/2 becomes SHRINKCENTER with
	/// WITHSUPERSTAR, and the others become members carrying their own row and column. Six cells
	/// from column 1 put the star on column 4.
	/// </summary>
	private void SuperLineStarShrink(int num,int line,int column){
		for(int i=column;i<column+num&&i<COLUMNNUM;i++)
		{
			if(i==column+num/2){
				m[line,i]|=m[line,i]|WITHSUPERSTAR|SHRINKCENTER;
			}
			else
			{
				long lineEffect=SetShrinkLine(line);
				long columnEffect=SetShrinkColumn(i);
				m[line,i]|=SHRINKMEMBER|lineEffect|columnEffect;
			}
		}
	}
	/// <summary>
	/// The same for a run down a column: the cell at line+num/2 becomes the super star.
	/// </summary>
	private void SuperColumnStarShrink(int num,int line,int column){
		for(int i=line;i<line+num&&i<LINENUM;i++)
		{
			if(i==line+num/2){
				m[i,column]=m[i,column]|WITHSUPERSTAR|SHRINKCENTER;
			}
			else{
				long lineEffect=SetShrinkLine(i);
				long columnEffect=SetShrinkColumn(column);
				m[i,column]|=SHRINKMEMBER|lineEffect|columnEffect;
			}
			
		}
	}
	/// <summary>
	/// Adds a challenge score for the given event type to markChallenge and returns the score for
	/// display. Types 1-14 are fixed amounts, 15-18 scale with diamondNum (200 or 250 each), 19 is
	/// the combo bonus and 20 the depth bonus; unknown types add nothing.
	/// </summary>
	private int CountChallenge(int type,int diamondNum,int comboHitDiamond){
		int s=0;
		switch(type){
		case 1:
			s=250;
			
			markChallenge+=250;
			break;
		case 2:
			s=500;
			
			markChallenge+=500;
			break;
		case 3:
			s=750;
			
			markChallenge+=750;
			break;
		case 4:
			s=2500;
			
			markChallenge+=2500;
			break;
		case 5:
			s=1500;
			
			markChallenge+=1500;
			break;
		case 6:
			s=5000;
			
			markChallenge+=5000;
			break;
		case 7:
			s=3000;
			
			markChallenge+=3000;
			break;
		case 8:
			s=10000;
			
			markChallenge+=10000;
			break;
		case 9:
			s=6000;
			
			markChallenge+=6000;
			break;
		case 10:
			s=20000;
			
			markChallenge+=20000;
			break;
		case 11:
			s=250;
			
			markChallenge+=250;
			break;
		case 12:
			
			markChallenge+=500;
			break;
		case 13:
			s=1000;
			
			markChallenge+=1000;
			break;
		case 14:
			s=2000;
			markChallenge+=2000;
			break;
		case 15:
			s=200*diamondNum;
			
			markChallenge+=s;
			break;
		case 16:
			s=200*diamondNum;
			
			markChallenge+=s;
			break;
		case 17:
			s=250*diamondNum;
			
			markChallenge+=s;
			break;
		case 18:
			s=250*diamondNum;
			
			markChallenge+=s;
			break;
		case 19:
			// Combo bonus: 4 matches in the pass and comboHitDiamond 5 give 50*2 + 100*3 = 400.
			s=50*(currentComboHits-2)+100*(comboHitDiamond-2);
			
			markChallenge+=s;
			break;
		case 20:
			// Depth bonus: finishDepth 60 gives 250 + 40*10 = 650.
			s=250+(finishDepth-20)*10;
			
			markChallenge+=s;
			break;
		}
		return s;
	}
	/// <summary>
	/// Detonates any special on the three cells of a horizontal triple starting at (i,j); true if
	/// one fired.
	/// </summary>
	private bool LineCheckAndClearSecondClear(int i,int j){
		bool hasSecondClear=false;
		if(SecondClear(i,j)){
			hasSecondClear=true;
		}
		if(SecondClear(i,j+1)){
			hasSecondClear=true;
		}
		if(SecondClear(i,j+2)){
			hasSecondClear=true;
		}
		return hasSecondClear;
	}
	/// <summary>
	/// Same for a vertical triple starting at (i,j).
	/// </summary>
	private bool ColumnCheckAndClearSecondClear(int i,int j){
		bool hasSecondClear=false;
		if(SecondClear(i,j)){
			hasSecondClear=true;
		}
		if(SecondClear(i+1,j)){
			hasSecondClear=true;
		}
		if(SecondClear(i+2,j)){
			hasSecondClear=true;
		}
		return hasSecondClear;
	}
	/// <summary>
	/// Finds every match and marks it for removal. The row pass scans left to right, tests the
	/// biggest shapes first and then skips past the cells it used. The column pass then handles
	/// vertical runs whose cells no row shape has taken. Matched specials detonate through
	/// SecondClear, new specials are written in place and plain triples get WITH3NORMALCLEAR; the
	/// emptying itself happens later in ClearShrinkAndRare.
	/// </summary>
	private void TotalCheckAndClear(){
		for(int i=0;i<SUPERENERGYDIAMOND-1;i++){
			superEnergyType[i]=false;
		}
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				
				// A horizontal triple of one shape from 1 up to 6 starts a match, and each one
				// found raises currentComboHits.
				if(((j+2)<COLUMNNUM&&((m[i,j]&GETSHAPE)==(m[i,j+1]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)!=0)&&((m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND))){
					currentComboHits++;
					long checkType=m[i,j]&GETSHAPE;
					interlinkOrder=0;
					// Six or more in a row: the run is followed to its end, a super star is made
					// in its middle, and the scan resumes after the run.
					if(((j+5)<COLUMNNUM&&((m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i,j+4]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i,j+5]&GETSHAPE))))
					{
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						int jTemp=j+6;
						while((jTemp<COLUMNNUM)&&(m[i,j]&GETSHAPE)==(m[i,jTemp]&GETSHAPE)){
							jTemp++;
						}
						for(int k=(j+3);k<jTemp;k++){
							if(SecondClear(i,k)){
								hasSecondClear=true;
							}
						}						
						
						SuperLineStarShrink(jTemp-j,i,j);
						
						// Star position: a run of 7 starting at j=1 gives 1 + 7/2 = 4.
						int jSuperStarMid=j+(jTemp-j)/2;
						m[i,jSuperStarMid]=(m[i,jSuperStarMid]&CLEARWITHSUPERSTAR)|WITHSUPERSTAR;
						SpecialDiamondClearSoil(NORMALVALUE,i,jSuperStarMid);
						isHasSuperStar=true;
						
						// Challenge score: 5000 for six, 10000 for seven, 20000 for longer runs,
						// plus the combo bonus from the second match of a pass on (COLUMNNUM/4 =
						// 2).
						if((jTemp-j)==6&&isChallenge){
							int s=CountChallenge(6,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,jSuperStarMid]=this.m[i,jSuperStarMid]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,jSuperStarMid]=s;
						}
						else if((jTemp-j)==7&&isChallenge){
							int s1=CountChallenge(8,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s1+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,jSuperStarMid]=this.m[i,jSuperStarMid]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,jSuperStarMid]=s1;
						}
						else if(isChallenge){
							int s1=CountChallenge(10,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s1+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,jSuperStarMid]=this.m[i,jSuperStarMid]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,jSuperStarMid]=s1;
						}
						makeSuperStarNum++;
						j=jTemp-1;
					}
					else if(((j+4)<COLUMNNUM&&(i-2)>=0&&(m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE)&&(m[i,j]&GETSHAPE)==(m[i,j+4]&GETSHAPE)&&(m[i,j]&GETSHAPE)==(m[i-1,j+2]&GETSHAPE)&&(m[i,j]&GETSHAPE)==(m[i-2,j+2]&GETSHAPE))){
						
						// Five in a row plus two more cells above the middle cell, a T shape.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						if(SecondClear(i,j+4))
							hasSecondClear=true;
						if(SecondClear(i-1,j+2))
							hasSecondClear=true;
						if(SecondClear(i-2,j+2))
							hasSecondClear=true;
						shrink(17,i,j);
						// The new thunder keeps the matched shape, and the super energy cell gets
						// shape SUPERENERGYDIAMOND.
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHSUPERENERGY)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
						// SpecialDiamondClearSoil damages soil next to each new special without
						// emptying the special.
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						if(isChallenge){
							int s=CountChallenge(7,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						
						j+=4;						
						
					}
					else if(((j+4)<COLUMNNUM&&(i+2)<LINENUM&&(m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE)&&(m[i,j]&GETSHAPE)==(m[i,j+4]&GETSHAPE)&&(m[i,j]&GETSHAPE)==(m[i+1,j+2]&GETSHAPE)&&(m[i,j]&GETSHAPE)==(m[i+2,j+2]&GETSHAPE))){
						
						// Five in a row plus two cells below the middle cell.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						if(SecondClear(i,j+4))
							hasSecondClear=true;
						if(SecondClear(i+1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+2,j+2))
							hasSecondClear=true;
						shrink(18,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						this.m[i,j+3]=(this.m[i,j+3]&CLEARSHAPE&CLEARWITHSUPERENERGY)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						SpecialDiamondClearSoil(NORMALVALUE,i,j+3);
						if(isChallenge){
							int s=CountChallenge(7,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=4;						
					}
					else if((j+4)<COLUMNNUM&&((m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i,j+4]&GETSHAPE))){
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						if(SecondClear(i,j+4))
							hasSecondClear=true;
						shrink(1,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHSUPERENERGY)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						if(isChallenge){
							int s=CountChallenge(4,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						
						j+=4;						
					}
					else if((i+2)<LINENUM&&(j+3)<COLUMNNUM&&((m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j+1]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j+1]&GETSHAPE))){
						// Four in a row plus two cells below the second cell.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						if(SecondClear(i+1,j+1))
							hasSecondClear=true;
						if(SecondClear(i+2,j+1))
							hasSecondClear=true;
						shrink(21,i,j);
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						this.m[i+1,j+1]=(this.m[i+1,j+1]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i+1,j+1);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+1]=this.m[i,j+1]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+1]=s;
						}
						j+=3;						
						
					}
					else if(((i-2)>=0)&&((j+3)<COLUMNNUM)&&((m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-1,j+1]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-2,j+1]&GETSHAPE))){
						// Four in a row plus two cells above the second cell.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						if(SecondClear(i-1,j+1))
							hasSecondClear=true;
						if(SecondClear(i-2,j+1))
							hasSecondClear=true;
						shrink(22,i,j);
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						this.m[i-1,j+1]=(this.m[i-1,j+1]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i-1,j+1);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+1]=this.m[i,j+1]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+1]=s;
						}
						j+=3;						
					}
					else if(((i+2)<LINENUM)&&((j+3)<COLUMNNUM)&&((m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j+2]&GETSHAPE))){
						// Four in a row plus two cells below the third cell.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						if(SecondClear(i+1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+2,j+2))
							hasSecondClear=true;
						shrink(23,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						this.m[i+1,j+2]=(this.m[i+1,j+2]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i+1,j+2);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=3;						
					}
					else if(i-2>=0&&((j+3)<COLUMNNUM)&&((m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-2,j+2]&GETSHAPE))){
						// Four in a row plus two cells above the third cell.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						if(SecondClear(i-1,j+2))
							hasSecondClear=true;
						if(SecondClear(i-2,j+2))
							hasSecondClear=true;
						shrink(24,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						this.m[i-1,j+2]=(this.m[i-1,j+2]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i-1,j+2);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=3;						
					}
					else if(((j+3)<COLUMNNUM)&&((m[i,j]&GETSHAPE)==(m[i,j+3]&GETSHAPE))){
						// Plain four in a row.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i,j+3))
							hasSecondClear=true;
						shrink(2,i,j);
						int s=CountChallenge(2,0,0);
						if(currentComboHits>=COLUMNNUM/4)
						{
							s+=CountChallenge(19,0,oneTimeClearDiamondNum);
						}
						// Fire goes on the swap's first cell if that is column j+1, otherwise on
						// j+2.
						if((j+1)==column1)
						{
							this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
							SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
							if(isChallenge){
								this.m[i,j+1]=this.m[i,j+1]|WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i,j+1]=s;
							}
						}
						else
						{
							this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
							SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
							if(isChallenge){
								this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i,j+2]=s;
							}
						}
						j+=3;						
					}
					else if(((i+2)<LINENUM)&&((i-2)>=0)&&((m[i,j]&GETSHAPE)==(m[i-2,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j]&GETSHAPE))){
						// A triple whose left end sits in a column of five, rows i-2 to i+2.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-2,j))
							hasSecondClear=true;
						if(SecondClear(i-1,j))
							hasSecondClear=true;
						if(SecondClear(i+1,j))
							hasSecondClear=true;
						if(SecondClear(i+2,j))
							hasSecondClear=true;
						shrink(20,i,j);
						this.m[i,j]=(this.m[i,j]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						this.m[i+1,j]=(this.m[i+1,j]&CLEARSHAPE&CLEARWITHSUPERENERGY)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
						SpecialDiamondClearSoil(NORMALVALUE,i,j);
						SpecialDiamondClearSoil(NORMALVALUE,i+1,j);
						if(isChallenge){
							int s=CountChallenge(7,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j]=this.m[i,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j]=s;
						}
						j+=2;						
					}
					else if(((i+2)<LINENUM)&&((i-1)>=0)&&((m[i,j]&GETSHAPE)==(m[i-1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j]&GETSHAPE))){
						// Left end in a column of four, rows i-1 to i+2.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j))
							hasSecondClear=true;
						if(SecondClear(i+1,j))
							hasSecondClear=true;
						if(SecondClear(i+2,j))
							hasSecondClear=true;
						shrink(25,i,j);
						this.m[i,j]=(this.m[i,j]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i,j);
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j]=this.m[i,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j]=s;
						}
						j+=2;						
					}
					else if(((i+2)<LINENUM)&&((m[i,j]&GETSHAPE)==(m[i+1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j]&GETSHAPE))){
						// Left end at the top of a column of three, an L shape.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i+1,j))
							hasSecondClear=true;
						if(SecondClear(i+2,j))
							hasSecondClear=true;
						shrink(3,i,j);
						this.m[i,j]=(this.m[i,j]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j]=this.m[i,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j]=s;
						}
						j+=2;						
						
					}
					else if(((i-2)>=0)&&((i+1)<LINENUM)&&((m[i,j]&GETSHAPE)==(m[i-1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-2,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j]&GETSHAPE))){
						// Left end in a column of four, rows i-2 to i+1.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j))
							hasSecondClear=true;
						if(SecondClear(i-2,j))
							hasSecondClear=true;
						if(SecondClear(i+1,j))
							hasSecondClear=true;
						shrink(26,i,j);
						this.m[i,j]=(this.m[i,j]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j);
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j]=this.m[i,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j]=s;
						}
						j+=2;						
						
					}
					else if(((i-2)>=0)&&((m[i,j]&GETSHAPE)==(m[i-1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-2,j]&GETSHAPE))){
						// Left end at the bottom of a column of three.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j))
							hasSecondClear=true;
						if(SecondClear(i-2,j))
							hasSecondClear=true;
						shrink(4,i,j);
						this.m[i,j]=(this.m[i,j]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j]=this.m[i,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j]=s;
						}
						j+=2;						
					}
					else if(((i-1)>=0)&&((i+1)<LINENUM)&&((m[i,j]&GETSHAPE)==(m[i-1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j]&GETSHAPE))){
						
						// Left end in the middle of a column of three.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j))
							hasSecondClear=true;
						if(SecondClear(i+1,j))
							hasSecondClear=true;
						shrink(12,i,j);
						this.m[i,j]=(this.m[i,j]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j]=this.m[i,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j]=s;
						}
						j+=2;						
					}
					else if(((i+2)<LINENUM)&&((j+1)<COLUMNNUM)&&((m[i,j]&GETSHAPE)==(m[i+1,j+1]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j+1]&GETSHAPE))){
						// Middle cell at the top of a column of three.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i+1,j+1))
							hasSecondClear=true;
						if(SecondClear(i+2,j+1))
							hasSecondClear=true;
						shrink(5,i,j);
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+1]=this.m[i,j+1]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+1]=s;
						}
						j+=2;						
					}
					else if(((j+1)<COLUMNNUM)&&((i-2)>=0)&&((m[i,j]&GETSHAPE)==(m[i-1,j+1]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-2,j+1]&GETSHAPE))){
						// Middle cell at the bottom of a column of three.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j+1))
							hasSecondClear=true;
						if(SecondClear(i-2,j+1))
							hasSecondClear=true;
						shrink(6,i,j);
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+1]=this.m[i,j+1]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+1]=s;
						}
						j+=2;						
					}
					else if(((i+2)<LINENUM)&&((i-2)>=0)&&((m[i,j]&GETSHAPE)==(m[i-2,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j+2]&GETSHAPE))){
						// Right end in a column of five.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-2, j+2))
							hasSecondClear=true;
						if(SecondClear(i-1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+2,j+2))
							hasSecondClear=true;
						shrink(19,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						this.m[i-1,j+2]=(this.m[i-1,j+2]&CLEARSHAPE&CLEARWITHSUPERENERGY)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						SpecialDiamondClearSoil(NORMALVALUE,i-1,j+2);
						if(isChallenge){
							int s=CountChallenge(7,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=2;						
					}
					else if(((i+2)<LINENUM)&&((i-1)>=0)&&((m[i,j]&GETSHAPE)==(m[i-1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j+2]&GETSHAPE))){
						// Right end in a column of rows i-1 to i+2.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+2,j+2))
							hasSecondClear=true;
						shrink(27,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=2;						
					}
					else if(((j+2)<COLUMNNUM)&&((i+2)<LINENUM)&&((m[i,j]&GETSHAPE)==(m[i+1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j+2]&GETSHAPE))){
						// Right end at the top of a column of three.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i+1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+2,j+2))
							hasSecondClear=true;
						shrink(7,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=2;						
						
					}
					else if(((j+2)<COLUMNNUM)&&((i-2)>=0)&&((i+1)<LINENUM)&&((m[i,j]&GETSHAPE)==(m[i-1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-2,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j+2]&GETSHAPE))){
						// Right end in a column of rows i-2 to i+1.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i+1,j+2))
							hasSecondClear=true;
						if(SecondClear(i-1,j+2))
							hasSecondClear=true;
						if(SecondClear(i-2,j+2))
							hasSecondClear=true;
						shrink(28,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						this.m[i,j+1]=(this.m[i,j+1]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+1);
						if(isChallenge){
							int s=CountChallenge(5,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=2;						
					}
					else if(((j+2)<COLUMNNUM)&&((i-2)>=0)&&((m[i,j]&GETSHAPE)==(m[i-1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i-2,j+2]&GETSHAPE))){
						// Right end at the bottom of a column of three.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j+2))
							hasSecondClear=true;
						if(SecondClear(i-2,j+2))
							hasSecondClear=true;
						shrink(8,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=2;						
						
					}
					else if(((j+2)<COLUMNNUM)&&((i-1)>=0)&&((i+1)<LINENUM)&&((m[i,j]&GETSHAPE)==(m[i-1,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+1,j+2]&GETSHAPE))){
						// Right end in the middle of a column of three.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if(SecondClear(i-1,j+2))
							hasSecondClear=true;
						if(SecondClear(i+1,j+2))
							hasSecondClear=true;
						shrink(13,i,j);
						this.m[i,j+2]=(this.m[i,j+2]&CLEARSHAPE&CLEARWITHTHUNDER)|checkType|WITHTHUNDER;
						SpecialDiamondClearSoil(NORMALVALUE,i,j+2);
						if(isChallenge){
							int s=CountChallenge(3,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i,j+2]=this.m[i,j+2]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+2]=s;
						}
						j+=2;						
					}
					else {
						// Plain triple. Each cell with no pending effect is marked for a normal
						// clear, and cells already hit by an effect are left to that effect.
						bool hasSecondClear=LineCheckAndClearSecondClear(i,j);
						if((m[i,j]&GETWILLEFFECT)==0){
							this.m[i,j]|=WITH3NORMALCLEAR;
						}
						if((m[i,j+1]&GETWILLEFFECT)==0)
						{
							this.m[i,j+1]|=WITH3NORMALCLEAR;
						}
						if((m[i,j+2]&GETWILLEFFECT)==0)
						{
							this.m[i,j+2]|=WITH3NORMALCLEAR;
						}
						if(isChallenge){
							int s=CountChallenge(1,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							
							this.m[i,j+1]=this.m[i,j+1]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i,j+1]=s;
						}
						j+=2;						
					}
				}
			}
		}
		//column
		for(int j=0;j<COLUMNNUM;j++){
			for(int i=0;i<LINENUM;i++){
				// Vertical triple, skipped when any of its cells already belongs to a row shape,
				// so a crossing counts once.
				if(((i+2)<LINENUM&&((m[i,j]&GETSHAPE)==(m[i+1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)!=0)&&((m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND))&&((m[i,j]&SHRINKMEMBER)!=SHRINKMEMBER)&&((m[i+1,j]&SHRINKMEMBER)!=SHRINKMEMBER)&&((m[i+2,j]&SHRINKMEMBER)!=SHRINKMEMBER)&&((m[i,j]&SHRINKCENTER)!=SHRINKCENTER)&&((m[i+1,j]&SHRINKCENTER)!=SHRINKCENTER)&&((m[i+2,j]&SHRINKCENTER)!=SHRINKCENTER)){
					currentComboHits++;
					long checkType=m[i,j]&GETSHAPE;
					// Six or more in a column: a super star in the middle of the run.
					if(((i+5)<LINENUM&&((m[i,j]&GETSHAPE)==(m[i+3,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+4,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+5,j]&GETSHAPE))))
					{
						bool hasSecondClear=ColumnCheckAndClearSecondClear(i,j);
						int iTemp=i+6;
						while((iTemp<LINENUM)&&((m[i,j]&GETSHAPE)==(m[iTemp,j]&GETSHAPE))){
							iTemp++;
						}
						for(int k=(i+3);k<iTemp;k++){
							if(SecondClear(k,j))
								hasSecondClear=true;
						}
						SuperColumnStarShrink(iTemp-i,i,j);
						
						int iSuperMid=i+(iTemp-i)/2;
						m[iSuperMid,j]=(m[iSuperMid,j]&CLEARWITHSUPERSTAR)|WITHSUPERSTAR;
						SpecialDiamondClearSoil(NORMALVALUE,iSuperMid,j);
						if((iTemp-i)==6&&isChallenge){
							int s=CountChallenge(6,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[iSuperMid,j]=this.m[iSuperMid,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[iSuperMid,j]=s;
						}
						else if((iTemp-i)==7&&isChallenge){
							int s1=CountChallenge(8,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s1+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[iSuperMid,j]=this.m[iSuperMid,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[iSuperMid,j]=s1;
						}
						else if(isChallenge){
							int s1=CountChallenge(10,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s1+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[iSuperMid,j]=this.m[iSuperMid,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[iSuperMid,j]=s1;
						}
						isHasSuperStar=true;
						makeSuperStarNum++;
						i=iTemp-1;
					}
					else if(((i+4)<LINENUM&&((m[i,j]&GETSHAPE)==(m[i+3,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+4,j]&GETSHAPE)))){
						// Five in a column: super energy in the middle.
						bool hasSecondClear=ColumnCheckAndClearSecondClear(i,j);
						if(SecondClear(i+3,j))
							hasSecondClear=true;
						if(SecondClear(i+4,j))
							hasSecondClear=true;
						shrink(10,i,j);
						this.m[i+2,j]=(this.m[i+2,j]&CLEARSHAPE&CLEARWITHSUPERENERGY)|WITHSUPERENERGY|SUPERENERGYDIAMOND;
						SpecialDiamondClearSoil(NORMALVALUE,i+2,j);
						if(isChallenge){
							int s=CountChallenge(4,0,0);
							if(currentComboHits>=COLUMNNUM/4)
							{
								s+=CountChallenge(19,0,oneTimeClearDiamondNum);
							}
							this.m[i+2,j]=this.m[i+2,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i+2,j]=s;
						}
						i+=4;
					}
					else if((i+3)<LINENUM&&((m[i,j]&GETSHAPE)==(m[i+3,j]&GETSHAPE))){
						// Four in a column: fire on row i+1 if the swap's first cell is on that
						// row, otherwise on row i+2.
						bool hasSecondClear=ColumnCheckAndClearSecondClear(i,j);
						if(SecondClear(i+3,j))
							hasSecondClear=true;
						shrink(11,i,j);
						if((i+1)==line1)
						{
							this.m[i+1,j]=(this.m[i+1,j]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
							SpecialDiamondClearSoil(NORMALVALUE,i+1,j);
							if(isChallenge){
								int s=CountChallenge(2,0,0);
								this.m[i+1,j]=this.m[i+1,j]|WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i+1,j]=s;
							}
						}
						else
						{
							this.m[i+2,j]=(this.m[i+2,j]&CLEARSHAPE&CLEARWITHFIRE)|checkType|WITHFIRE;
							SpecialDiamondClearSoil(NORMALVALUE,i+2,j);
							if(isChallenge){
								int s=CountChallenge(2,0,0);
								this.m[i+2,j]=this.m[i+2,j]|WITHSHOWCHALLENGEMARK;
								challengeMarkArray[i+2,j]=s;
							}
						}
						i+=3;
					}
					else{
						// Plain vertical triple, marked the same way as a plain row triple.
						bool hasSecondClear=ColumnCheckAndClearSecondClear(i,j);
						if((m[i,j]&GETWILLEFFECT)==0){
							this.m[i,j]|=WITH3NORMALCLEAR;
						}
						if((m[i+1,j]&GETWILLEFFECT)==0)
						{
							this.m[i+1,j]|=WITH3NORMALCLEAR;
						}
						if((m[i+2,j]&GETWILLEFFECT)==0)
						{
							this.m[i+2,j]|=WITH3NORMALCLEAR;
						}
						if(isChallenge){
							int s=CountChallenge(1,0,0);
							this.m[i+1,j]=this.m[i+1,j]|WITHSHOWCHALLENGEMARK;
							challengeMarkArray[i+1,j]=s;
						}
						i+=2;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Detonates the special on one cell, and fire wins when both fire and thunder are set. Outside
	/// a super energy resolution, the chain count restarts here and is compared with the
	/// BIGGESTCLEARDIAMONDNUM record afterward. Returns true if something detonated.
	/// </summary>
	private bool SecondClear(int line,int column)
	{
		bool hasNewSoil=false;
		if(!isSuperEnergySecondClear)
		{
			oneTimeClearDiamondNum=0;
		}
		
		interlinkOrder=0;
		if((m[line,column]&WITHFIRE)==WITHFIRE){
			
			FireClear(line,column);
			hasNewSoil=true;
		}
		else if((m[line,column]&WITHTHUNDER)==WITHTHUNDER){
			
			ThunderClear(line,column);
			hasNewSoil=true;
		}
		if(!isSuperEnergySecondClear){
			if(oneTimeClearDiamondNum>rewardsArray[(int)Tool.RewardsType.BIGGESTCLEARDIAMONDNUM])
			{
				rewardsArray[(int)Tool.RewardsType.BIGGESTCLEARDIAMONDNUM]=oneTimeClearDiamondNum;
			}
			oneTimeClearDiamondNum=0;
		}
		return hasNewSoil;
	}
	/// <summary>
	/// Lowers the dust under a boss cell by value. Reaching 0 stamps the time for SetBossDustTime,
	/// and levels 1 and 2 are flagged WITHDUSTFALL; level 3 hit by fire (2) becomes level 1.
	/// </summary>
	private void ClearDust(int value,int line,int column){
		int shape=bossArray[line,column]&GETDUSTSHAPE;
		if(shape>0){
			int shapeLess=shape-value;
			if(shapeLess<=0){
				bossArray[line,column]=(bossArray[line,column]&CLEARDUSTSHAPE)|WITHDUSTFALL;
				bossDustTime[line,column]=System.DateTime.Now.ToFileTime();
			}
			else if(shapeLess==1){
				bossArray[line,column]=(bossArray[line,column]&CLEARDUSTSHAPE)|WITHDUSTFALL|DUST1;
			}
			else if(shapeLess==2){
				bossArray[line,column]=(bossArray[line,column]&CLEARDUSTSHAPE)|WITHDUSTFALL|DUST2;
			}
			else if(shapeLess==3){
				bossArray[line,column]=(bossArray[line,column]&CLEARDUSTSHAPE)|DUST3;
			}
		}
	}
	/// <summary>
	/// Empties a cell, keeping its flags and marking coins to fly. In normal levels it then damages
	/// soil in the four neighbours by value; in boss levels it lowers the dust under the cell
	/// itself.
	/// </summary>
	private void NormalClearSoil(int value,int line,int column)
	{
		if((m[line,column]&WITHCOINDIAMOND)==WITHCOINDIAMOND){
			m[line,column]|=WITHFLY;
		}
		m[line,column]=(m[line,column]&CLEARSHAPE)|EMPTYDIAMOND;
		if(!isBoss){
			if(line-1>=0)
			{
				ClearSoil(value,line-1,column);
			}
			if(line+1<LINENUM)
			{
				ClearSoil(value,line+1,column);
			}
			if(column-1>=0)
				ClearSoil(value , line , column-1);
			if(column+1<COLUMNNUM)
				ClearSoil(value , line , column+1);
		}
		else{
			ClearDust(value,line,column);
		}
	}
	/// <summary>
	/// Same as NormalClearSoil but keeps the cell's shape; used for cells that turn into a new
	/// special.
	/// </summary>
	private void SpecialDiamondClearSoil(int value,int line,int column){
		if((m[line,column]&WITHCOINDIAMOND)==WITHCOINDIAMOND){
			m[line,column]|=WITHFLY;
		}
		if(!isBoss){
			if(line-1>=0)
			{
				ClearSoil(value,line-1,column);
			}
			if(line+1<LINENUM)
			{
				ClearSoil(value,line+1,column);
			}
			if(column-1>=0)
				ClearSoil(value , line , column-1);
			if(column+1<COLUMNNUM)
				ClearSoil(value , line , column+1);
		}
		else{
			ClearDust(value,line,column);
		}
		
	}
	/// <summary>
	/// Lowers a soil cell by value and ignores non-soil cells. Soil dropping below SOIL1DIAMOND
	/// breaks: a buried diamond becomes the shape, a relic flies (its shape stays until
	/// ClearWithFallSoil pays and empties it), anything else becomes empty. SOIL3 (11) hit by fire
	/// (2) becomes SOIL1 (9); SOIL1 hit by 1 breaks.
	/// </summary>
	private void ClearSoil(int value,int line,int column)
	{
		if((m[line,column]&GETSHAPE)<SOIL1DIAMOND)
		{
			return ;
		}
		long nowShape=((m[line,column]&GETSHAPE)-value);
		if(nowShape<SOIL1DIAMOND)
		{
			if((m[line,column]&GETWITHSOILDIAMONDSHAPE)>0)
			{
				// The buried code moves from bits 24-27 into the shape byte. & binds tighter than
				// |, so the field and the old shape are cleared before the code is ORed in.
				long type=(m[line,column]&GETWITHSOILDIAMONDSHAPE)>>WITHSOILDIAMONDMOVE;
				m[line,column]=m[line,column]&CLEARWITHSOILDIAMONDSHAPE&CLEARSHAPE|type;
				// A released super energy diamond joins the on-board count.
				if((m[line,column]&WITHSUPERENERGY)==WITHSUPERENERGY){
					superEnergyDiamondNum+=1;
				}
			}
			else if((m[line,column]&WITHSOILFOSSIL)==WITHSOILFOSSIL){
				m[line,column]|=WITHFLY;
				// Pro(30) succeeds on draws 1-29, so about 29% of relics trigger a voice line.
				if(Pro(30)){
					SetExpressionAndWordArray(17);//Tool.ExpressionAndWord.BigPost get big post give big mark
				}
			}
			else if((m[line,column]&WITHSOILCRYSTLCV)==WITHSOILCRYSTLCV){
				m[line,column]|=WITHFLY;
				if(Pro(30)){
					SetExpressionAndWordArray(16);//Tool.ExpressionAndWord.Crystlcv get crystlcv clel
				}
			}
			else if((m[line,column]&WITHSOILGOLDORE)==WITHSOILGOLDORE){
				m[line,column]|=WITHFLY;
				if(Pro(30)){
					SetExpressionAndWordArray(15);//Tool.ExpressionAndWord.Goldore get gold that's enough
				}
			}
			else{
				m[line,column]=m[line,column]&CLEARSHAPE|EMPTYDIAMOND;
			}
			// Broken soil gets WITHFALLSOIL and lowers soilNum.
			m[line,column]=(m[line,column]&CLEARWITHFALLSOIL)|WITHFALLSOIL;
			soilNum--;
		}
		else
		{
			long soilType=(nowShape);
			if(soilType >= SOIL1DIAMOND && soilType <= SOIL5DIAMOND)
			{
				// Remaining levels 9-11 are flagged WITHFALLSOIL; levels 12-13 are not.
				switch((int)(soilType-SOIL1DIAMOND)){
				case 0:
					m[line,column]=m[line,column]&CLEARSHAPE&CLEARWITHFALLSOIL|SOIL1DIAMOND|WITHFALLSOIL;
					break;
				case 1:
					m[line,column]=m[line,column]&CLEARSHAPE&CLEARWITHFALLSOIL|SOIL2DIAMOND|WITHFALLSOIL;
					break;
				case 2:
					m[line,column]=m[line,column]&CLEARSHAPE&CLEARWITHFALLSOIL|SOIL3DIAMOND|WITHFALLSOIL;
					break;
				case 3:
					m[line,column]=m[line,column]&CLEARSHAPE|SOIL4DIAMOND;
					break;
				case 4:
					m[line,column]=m[line,column]&CLEARSHAPE|SOIL5DIAMOND;
					break;
				}
			}
		}
	}
	/// <summary>
	/// Clears whatever is on the cell with damage value. A diamond is emptied, with its dust
	/// lowered in boss levels, and soil is lowered as in ClearSoil. Unlike NormalClearSoil, the
	/// neighbours are untouched.
	/// </summary>
	private void ClearSoilAndDiamond(int value,int line,int column){
		if((m[line,column]&WITHCOINDIAMOND)==WITHCOINDIAMOND){
			m[line,column]|=WITHFLY;
		}
		if((m[line,column]&GETSHAPE)<SOIL1DIAMOND)
		{
			m[line,column]=m[line,column]&CLEARSHAPE|EMPTYDIAMOND;
			if(isBoss)
			{
				ClearDust(value,line,column);
			}
			
		}
		else
		{
			long nowShape=((m[line,column]&GETSHAPE)-value);
			if(nowShape<SOIL1DIAMOND)
			{
				if((m[line,column]&GETWITHSOILDIAMONDSHAPE)>0)
				{
					long type=(m[line,column]&GETWITHSOILDIAMONDSHAPE)>>WITHSOILDIAMONDMOVE;
					m[line,column]=m[line,column]&CLEARWITHSOILDIAMONDSHAPE&CLEARSHAPE|type;
					if((m[line,column]&WITHSUPERENERGY)==WITHSUPERENERGY){
						superEnergyDiamondNum+=1;
					}
				}
				else if((m[line,column]&WITHSOILFOSSIL)==WITHSOILFOSSIL){
					m[line,column]|=WITHFLY;
					if(Pro(30)){
						SetExpressionAndWordArray(17);//Tool.ExpressionAndWord.BigPost get big post give big mark
					}
				}
				else if((m[line,column]&WITHSOILCRYSTLCV)==WITHSOILCRYSTLCV){
					m[line,column]|=WITHFLY;
					if(Pro(30)){
						SetExpressionAndWordArray(16);//Tool.ExpressionAndWord.Crystlcv get crystlcv clel
					}
				}
				else if((m[line,column]&WITHSOILGOLDORE)==WITHSOILGOLDORE){
					m[line,column]|=WITHFLY;
					if(Pro(30)){
						SetExpressionAndWordArray(15);//Tool.ExpressionAndWord.Goldore get gold that's enough
					}
				}
				else{
					m[line,column]=m[line,column]&CLEARSHAPE|EMPTYDIAMOND;
				}
				m[line,column]=(m[line,column]&CLEARWITHFALLSOIL)|WITHFALLSOIL;
				soilNum--;
			}
			else
			{
				long soilType=(nowShape);
				if(soilType >= SOIL1DIAMOND && soilType <= SOIL5DIAMOND)
				{
					switch((int)(soilType-SOIL1DIAMOND)){
					case 0:
						m[line,column]=m[line,column]&CLEARSHAPE&CLEARWITHFALLSOIL|SOIL1DIAMOND|WITHFALLSOIL;
						break;
					case 1:
						m[line,column]=m[line,column]&CLEARSHAPE&CLEARWITHFALLSOIL|SOIL2DIAMOND|WITHFALLSOIL;
						break;
					case 2:
						m[line,column]=m[line,column]&CLEARSHAPE&CLEARWITHFALLSOIL|SOIL3DIAMOND|WITHFALLSOIL;
						break;
					case 3:
						m[line,column]=m[line,column]&CLEARSHAPE|SOIL4DIAMOND;
						break;
					case 4:
						m[line,column]=m[line,column]&CLEARSHAPE|SOIL5DIAMOND;
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Damages every soil cell in the given row and column with SUPERENERGYVALUE.
	/// </summary>
	private void ClearSoilSuperEnergy(int line,int column){
		for(int i=0;i<LINENUM;i++){
			if(((m[i,column]&GETSHAPE)>SUPERENERGYDIAMOND)){
				ClearSoilAndDiamond(SUPERENERGYVALUE,i,column);
			}
		}
		for(int i=0;i<COLUMNNUM;i++){
			if(((m[line,i]&GETSHAPE)>SUPERENERGYDIAMOND)){
				ClearSoilAndDiamond(SUPERENERGYVALUE,line,i);
			}
		}
	}
	/// <summary>
	/// Detonates a fire diamond over the 3x3 block around it. WITHFIRE is cleared first, so a
	/// chained blast cannot fire the same cell again. Cells in the block are marked WILLFIRE and
	/// cleared with FIREVALUE, and specials among them chain. Super energy cells are not emptied;
	/// instead they start or join a sweep of the fire diamond's own shape.
	/// </summary>
	private void FireClear(int line,int column){
		rewardsArray[(int)Tool.RewardsType.EXPLOSION]++;
		if(isChallenge){
			int s=CountChallenge(15,9,0);
			this.m[line,column]=this.m[line,column]|WITHSHOWCHALLENGEMARK;
			challengeMarkArray[line,column]=s;
		}
		// The center records FIRECENTER and its position in the chain, and the next detonation
		// gets the following position.
		m[line,column]=(m[line,column]&CLEARFIRECENTER&CLEARINTERLINKORDER)|FIRECENTER|(interlinkOrder<<INTERLINKORDERMOVE);
		interlinkOrder+=1;
		m[line,column]&=CLEARWITHFIRE;
		long shape=m[line,column]&GETSHAPE;
		// Counts 9 cells. A chained fire subtracts the 4 cells two diagonal blocks share or the 6
		// two side-by-side blocks share, and a chained thunder subtracts the 5 cells its row and
		// column share with this block.
		oneTimeClearDiamondNum+=9;
		for(int i=line-1;i<line+2;i++){
			for(int j=column-1;j<column+2;j++){
				if(i>=0&&i<LINENUM&&j>=0&&j<COLUMNNUM){
					long type=m[i,j]&GETSHAPE;
					if(type!=SUPERENERGYDIAMOND&&((m[i,j]&SUPERENERGYCENTER)!=SUPERENERGYCENTER))
					{
						m[i,j]|=WILLFIRE;
						if((m[i,j]&WILLSUPERENERGY)==WILLSUPERENERGY)
							m[i,j]&=CLEARWILLSUPERENERGY;
						// A cell hit by fire is no longer a plain-triple member.
						if((m[i,j]&WITH3NORMALCLEAR)==WITH3NORMALCLEAR)
							m[i,j]&=CLEARWITH3NORMALCLEAR;
						if((m[i,j]&WITHFIRE)==WITHFIRE&&(type<SUPERENERGYDIAMOND)){
							if((i==line-1&&j==column-1)||(i==line-1&&j==column+1)||(i==line+1&&j==column-1)||(i==line+1&&j==column+1))
							{
								oneTimeClearDiamondNum-=4;
							}
							else {
								oneTimeClearDiamondNum-=6;
							}
							FireClear(i,j);
						}
						else if((m[i,j]&WITHTHUNDER)==WITHTHUNDER&&(type<SUPERENERGYDIAMOND)){
							oneTimeClearDiamondNum-=5;
							ThunderClear(i,j);
						}
						ClearSoilAndDiamond(FIREVALUE,i,j);
					}
					else{
						// shape is the fire diamond's own shape. If no sweep of that shape has
						// started, this super energy cell starts one; otherwise it is just marked
						// WILLSUPERENERGY of that shape.
						if(shape-1>=0&&shape-1<superEnergyType.Length&&!superEnergyType[shape-1])
						{
							SymbolSuperEnergy(shape,i,j);
							rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]++;
						}
						else{
							m[i,j]=(m[i,j]&CLEARWITHSUPERENERGY)&CLEARSHAPE|WILLSUPERENERGY|shape;
							rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]++;
							oneTimeClearDiamondNum++;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Detonates a thunder diamond along its whole row and column (8 + 8 - 1 = 15 cells) with
	/// THUNDERVALUE, chaining other specials as FireClear does. The crossing cell is visited by
	/// both loops.
	/// </summary>
	private void ThunderClear(int line,int column){
		rewardsArray[(int)Tool.RewardsType.ACCELERATION]++;
		if(isChallenge){
			int s=CountChallenge(16,15,0);
			this.m[line,column]=this.m[line,column]|WITHSHOWCHALLENGEMARK;
			challengeMarkArray[line,column]=s;
		}
		oneTimeClearDiamondNum+=15;
		m[line,column]=(m[line,column]&CLEARTHUNDERCENTER&CLEARINTERLINKORDER)|THUNDERCENTER|(interlinkOrder<<INTERLINKORDERMOVE);
		interlinkOrder+=1;
		m[line,column]&=CLEARWITHTHUNDER;
		//clear the line and column effect
		//vertical
		long type=m[line,column]&GETSHAPE;
		for(int i=0;i<LINENUM;i++){
			long findType=m[i,column]&GETSHAPE;

			if(findType!=SUPERENERGYDIAMOND&&((m[i,column]&SUPERENERGYCENTER)!=SUPERENERGYCENTER))
			{
				m[i,column]|=WILLTHUNDER;
				if((m[i,column]&WILLSUPERENERGY)==WILLSUPERENERGY)
					m[i,column]&=CLEARWILLSUPERENERGY;
				if((m[i,column]&WITH3NORMALCLEAR)==WITH3NORMALCLEAR)
					m[i,column]&=CLEARWITH3NORMALCLEAR;
				if((m[i,column]&WITHFIRE)==WITHFIRE&&(findType<SUPERENERGYDIAMOND)){
					// Overlap corrections: 3 for a chained fire, whose block shares 3 cells with
					// this line, and 9 for a chained thunder.
					oneTimeClearDiamondNum-=3;
					FireClear(i,column);
				}
				else if((m[i,column]&WITHTHUNDER)==WITHTHUNDER&&(findType<SUPERENERGYDIAMOND)){
					oneTimeClearDiamondNum-=9;
					ThunderClear(i,column);
				}
				ClearSoilAndDiamond(THUNDERVALUE,i,column);
			}
			else{
				if(type-1>=0&&type-1<superEnergyType.Length&&!superEnergyType[type-1])
				{
					SymbolSuperEnergy(type,i,column);
					rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]+=1;
				}
				else{
					m[i,column]=(m[i,column]&CLEARWITHSUPERENERGY)&CLEARSHAPE|WILLSUPERENERGY|type;
					rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]+=1;
					oneTimeClearDiamondNum++;
				}
				
			}
			
		}
		//horizon
		for(int i=0;i<COLUMNNUM;i++){
			//horizon
			long findType=m[line,i]&GETSHAPE;
			if(findType!=SUPERENERGYDIAMOND&&((m[line,i]&SUPERENERGYCENTER)!=SUPERENERGYCENTER))
			{
				m[line,i]|=WILLTHUNDER;
				if((m[line,i]&WILLSUPERENERGY)==WILLSUPERENERGY)
					m[line,i]&=CLEARWILLSUPERENERGY;
				if((m[line,i]&WITH3NORMALCLEAR)==WITH3NORMALCLEAR)
					m[line,i]&=CLEARWITH3NORMALCLEAR;
				if((m[line,i]&WITHFIRE)==WITHFIRE&&(findType<SUPERENERGYDIAMOND)){
					oneTimeClearDiamondNum-=3;					
					FireClear(line,i);
				}
				else if((m[line,i]&WITHTHUNDER)==WITHTHUNDER&&(findType<SUPERENERGYDIAMOND)){
					oneTimeClearDiamondNum-=9;
					ThunderClear(line,i);
				}
				ClearSoilAndDiamond(THUNDERVALUE,line,i);
			}
			else{
				if(type-1>=0&&type-1<superEnergyType.Length&&!superEnergyType[type-1])
				{
					SymbolSuperEnergy(type,line,i);
					rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]+=1;
				}
				else{
					m[line,i]=(m[line,i]&CLEARWITHSUPERENERGY)&CLEARSHAPE|WILLSUPERENERGY|type;
					rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]+=1;
					oneTimeClearDiamondNum+=1;					
				}
			}
		}			
	}
	/// <summary>
	/// Overwrites finishDepth with num.
	/// </summary>
	public void SetOneTimeFallNum(int num){
		finishDepth=num;
	}
	public void SetShowTotalNum(int num){
		showTotalNum=num;
	}
	public void SetAddSuperEnergyPro(int num){
		addSuperEnergyPro=num;
	}
	/// <summary>
	/// Prepares replacement diamonds. For each column it counts the empty cells and fills that many
	/// cells at the bottom of mFall, which Rearrange copies into the top of the column. Each new
	/// cell may become super energy, a coin, or a random shape from 1 to 5.
	/// </summary>
	private void GetFall () {
		
		for(int j=COLUMNNUM-1;j>=0;j--){				
			for(int i=LINENUM-1;i>=0;i--){
				this.mFall[i,j]=EMPTYDIAMOND;
			}
		}
		int hasSuperEnergyPro=0;
		if(!isBoss){
			// Super energy chance out of 100000. With finishDepth 0 and soilNum 30 this is
			// (cbrt(40) + 7*sin(15 degrees) - 2)*1000 = (3.42 + 1.81 - 2)*1000, about 3230,
			// roughly 3.2%. Boss levels leave it at 0.
			hasSuperEnergyPro=(int)((System.Math.Pow((finishDepth+40),(1.0/3))+System.Math.Sin(soilNum*PAI/180/2)*7-2)*1000);
		}
		
		int fallDiamondNum=0;
		for(int j=COLUMNNUM-1;j>=0;j--){
			//the blank number in one column
			int blankNum=0;
			for(int i=LINENUM-1;i>=0;i--){
				if((m[i,j]&GETSHAPE)==EMPTYDIAMOND)
				{
					blankNum++;
				}
			}
			// Blank cells also count toward comboClearDiamondNum.
			comboClearDiamondNum+=blankNum;
			//fall diamond
			for(int i=0;i<blankNum;i++){
				// Super energy needs fewer than oneTimeFallNum spawned in this call, fewer than
				// showTotalNum on the board, and a draw below hasSuperEnergyPro.
				if(fallDiamondNum<oneTimeFallNum&&superEnergyDiamondNum<showTotalNum&&UnityEngine.Random.Range(1,100001)<hasSuperEnergyPro){
					superEnergyDiamondNum+=1;
					mFall[(LINENUM-1-i),j]=WITHSUPERENERGY|SUPERENERGYDIAMOND;
					fallDiamondNum++;
				}
				else if(Pro(1)&&(LINENUM-1-i+2)<LINENUM&&(mFall[(LINENUM-1-i+1),j]&GETSHAPE)!=COINDIAMOND&&(mFall[(LINENUM-1-i+2),j]&GETSHAPE)!=COINDIAMOND){
					mFall[(LINENUM-1-i),j]=WITHCOINDIAMOND|COINDIAMOND;
				}
				else{
					mFall[(LINENUM-1-i),j]=UnityEngine.Random.Range(1,6);
					// Rerolls while the m cells one and two rows below this row hold exactly this
					// value.
					while((LINENUM-1-i+2)<LINENUM&&(m[(LINENUM-1-i+1),j]==mFall[(LINENUM-1-i),j]&&m[(LINENUM-1-i+2),j]==mFall[(LINENUM-1-i),j]))
					{
						mFall[(LINENUM-1-i),j]=UnityEngine.Random.Range(1,6);
					}
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds the board after a double super energy swap. It adds 40 depth and time bonus 2,
	/// generates a playable board and copies it into mFall; ClearAllArray then empties m, so the
	/// next fall pass copies every column back.
	/// </summary>
	private void GetFallFromArray(){
		addTimeStatus=2;
		finishDepth+=40;
		InitArray();
		if(isChallenge){
			int s=CountChallenge(20,(finishDepth-20)*10,0);
			this.m[4,4]=this.m[4,4]|WITHSHOWCHALLENGEMARK;
			challengeMarkArray[4,4]=s;
		}
		while(!CheckNeedShuffle()){
			InitArray();
		}
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				mFall[i,j]=m[i,j];
			}
		}
	}
	/// <summary>
	/// Applies gravity column by column from the bottom. At the lowest empty cell it measures the
	/// gap, pulls every cell above down by the gap (widening it when more empty cells appear), then
	/// fills the top rows from the bottom of mFall; flying coins in emptied cells pay 100 each.
	/// With rows 5 and 6 empty, rows 0-4 move to 2-6 and rows 0-1 take mFall rows 6-7.
	/// </summary>
	private void Rearrange(){
		for(int j=COLUMNNUM-1;j>=0;j--){
			for(int i=LINENUM-1;i>=0;i--){
				//j is the column number ,i is the line order from underside  to up
				if((m[i,j]&GETSHAPE)==EMPTYDIAMOND){
					//add by gold diamond
					if((m[i,j]&WITHCOINDIAMOND)==WITHCOINDIAMOND&&(m[i,j]&WITHFLY)==WITHFLY)
					{
						totalCoinMark+=100;
						addCoin+=100;
					}
					//find the nearest diamond to fill the blank
					int k=i-1;
					// Scans up through the rest of this gap, paying for any flying coins in it.
					for(;k>=0&&(m[k,j]&GETSHAPE)==EMPTYDIAMOND;k--)
					{
						if((m[k,j]&WITHCOINDIAMOND)==WITHCOINDIAMOND&&(m[k,j]&WITHFLY)==WITHFLY)
						{
							totalCoinMark+=100;
							addCoin+=100;
						}
					}
					int blank=i-k;
					// Moves cells down by blank; when the source cell is empty too, the gap is
					// widened past it.
					while(i>=blank){
						if((m[i-blank,j]&GETSHAPE)!=EMPTYDIAMOND)
						{
							m[i,j]=m[i-blank,j];
							i--;
						}
						else{
							k=i-blank;
							for(;k>=0&&(m[k,j]&GETSHAPE)==EMPTYDIAMOND;k--){
								if((m[k,j]&WITHCOINDIAMOND)==WITHCOINDIAMOND&&(m[k,j]&WITHFLY)==WITHFLY)
								{
									totalCoinMark+=100;
									addCoin+=100;
								}
								blank++;
							}
						}
					}
					for(int n=0;n<blank;n++)
					{
						m[n,j]=mFall[(LINENUM+n-blank),j];
					}
					// The whole column was handled from its lowest gap, so the scan moves to the
					// next column.
					break;
				}
			}
		}
	}
	/// <summary>
	/// Builds a fresh normal board: rows 0-3 get random shapes 1-5 with no three equal in a row or
	/// column, row 4's end cells likewise, and rows 4-7 get soil from two InitSoil pairs. Reaching
	/// successDepth here ends a normal level.
	/// </summary>
	private void InitArray(){
		for(int k=0;k<NORMALLINENUM;k++)
		{
			for(int l=0;l<COLUMNNUM;l++)
			{
				m[k,l]=UnityEngine.Random.Range(1,6);
				// Rerolls while this cell would complete three equal cells up its column or to its
				// left; only cells already filled are compared.
				while((k>=2&&m[k,l]==m[k-1,l]&&m[k,l]==m[k-2,l])|(l>=2&&m[k,l]==m[k,l-1]&&m[k,l]==m[k,l-2])){
					m[k,l]=UnityEngine.Random.Range(1,6);
				}
			}
		}
		// Row 4's end cells stay diamonds only when InitSoil's first call (depth 20) skips columns
		// 0 and 7 of its first row; otherwise InitSoil overwrites them.
		m[NORMALLINENUM,0]=UnityEngine.Random.Range(1,6);
		while(m[NORMALLINENUM,0]==m[NORMALLINENUM-1,0]&&m[NORMALLINENUM,0]==m[NORMALLINENUM-2,0]){
			m[NORMALLINENUM,0]=UnityEngine.Random.Range(1,6);
		}
		m[NORMALLINENUM,COLUMNNUM-1]=UnityEngine.Random.Range(1,6);
		while(m[NORMALLINENUM,COLUMNNUM-1]==m[NORMALLINENUM-1,COLUMNNUM-1]&&m[NORMALLINENUM,COLUMNNUM-1]==m[NORMALLINENUM-2,COLUMNNUM-1]){
			m[NORMALLINENUM,COLUMNNUM-1]=UnityEngine.Random.Range(1,6);
		}
		// InitSoil fills rows i and i+1, so i=4 and i=6 cover rows 4-7; WITHRELIC is passed as its
		// soilNum argument.
		for(int i=NORMALLINENUM;i<LINENUM-1;i+=2)
		{
			InitSoil(false,i,0,COLUMNNUM,WITHRELIC);
		}
		if(!isChallenge&&finishDepth>=successDepth){
			gameState=1;
		}
	}
	/// <summary>
	/// Builds a boss board: every cell gets a diamond 1-5 without triples and dust under it (level
	/// 3 with the dustPro3 chance, else level 2 with dustPro2, else level 1). A relic rectangle of
	/// dustLineNum by dustColumnNum is placed at random. Dust bits are ORed into bossArray, not
	/// assigned.
	/// </summary>
	private void InitBossArray(){
		for(int k=0;k<LINENUM;k++){
			for(int l=0;l<COLUMNNUM;l++)
			{
				m[k,l]=UnityEngine.Random.Range(1,NORMALDIAMONDNUM+1);
				while((k>=2&&m[k,l]==m[k-1,l]&&m[k,l]==m[k-2,l])|(l>=2&&m[k,l]==m[k,l-1]&&m[k,l]==m[k,l-2])){
					m[k,l]=UnityEngine.Random.Range(1,NORMALDIAMONDNUM+1);
				}
				//create dust
				if(Pro(dustPro3))
				{
					bossArray[k,l]|=DUST3;
				}
				else if(Pro(dustPro2))
				{
					bossArray[k,l]|=DUST2;
				}
				else
				{
					bossArray[k,l]|=DUST1;
				}
			}
		}
		
		// Random.Range excludes its upper bound, so the start row is 0 to LINENUM-dustLineNum and
		// the rectangle always fits; 2 rows may start at rows 0-6.
		beginDustL=UnityEngine.Random.Range(0,LINENUM-dustLineNum+1);
		beginDustC=UnityEngine.Random.Range(0,COLUMNNUM-dustColumnNum+1);
		for(int i=beginDustL;i<(beginDustL+dustLineNum);i++){
			for(int j=beginDustC;j<(beginDustC+dustColumnNum);j++){
				bossArray[i,j]|=WITHRELIC;
			}
		}
	} 
	/// <summary>
	/// True if any row or column has three equal shape codes below SUPERENERGYDIAMOND. Flags are
	/// ignored, so specials match by their shape.
	/// </summary>
	private bool check(){
		for(int i=0;i<LINENUM;i++)
		{
			for(int j=0;j<COLUMNNUM;j++)
			{
				//line 
				if((j+2)<COLUMNNUM&&((m[i,j]&GETSHAPE)==(m[i,j+1]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i,j+2]&GETSHAPE))&&((m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND)){
					return true;
				}
			}
		}
		for(int j=0;j<COLUMNNUM;j++)
		{
			for(int i=0;i<LINENUM;i++)
			{
				//col
				if((i+2)<LINENUM&&((m[i,j]&GETSHAPE)==(m[i+1,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)==(m[i+2,j]&GETSHAPE))&&((m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND)){
					return true;
				}
			}
		}
		return false; 
	}
	/// <summary>
	/// Removes WITHHINT from every cell.
	/// </summary>
	private void ClearHint(){
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				m[i,j]&=CLEARWITHHINT;
			}
		}
	}
	/// <summary>
	/// The player asked for a hint, so the game no longer counts as perfect.
	/// </summary>
	public void ClickSetHint(){
		isPerfect=false;
		SetHint();
	}
	//hint
	public bool SetHint(){
		// Searches from the bottom-right for a swap with the right or lower neighbour, both shapes
		// below SUPERENERGYDIAMOND, that makes a match; each swap is tried in place and undone.
		// The first hit is marked WITHHINT. Failing that, a super energy diamond is hinted, and
		// the method returns false when neither exists.
		SetExpressionAndWordArray(18);//Tool.ExpressionAndWord.NoMove ready to try changing, look in EVERY corner
		if((lineHint>=0&&lineHint<=(LINENUM-1))&&(columnHint>=0&&columnHint<=(COLUMNNUM-1)))
		{
			m[lineHint,columnHint]&=CLEARWITHHINT;
		}
		ClearHint();
		lineHint=-1;
		columnHint=-1;
		for(int i=LINENUM-1;i>=0;i--)
		{
			for(int j=COLUMNNUM-1;j>=0;j--)
			{
				if(j<(COLUMNNUM-1)&&(m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND&&(m[i,j+1]&GETSHAPE)<SUPERENERGYDIAMOND){
					long temp=m[i,j];
					m[i,j]=m[i,j+1];
					m[i,j+1]=temp;
					bool check1=check();
					temp=m[i,j];
					m[i,j]=m[i,j+1];
					m[i,j+1]=temp;
					if(check1)
					{
						lineHint=i;
						columnHint=j;
						m[i,j]|=WITHHINT;
						return true;
					}
				}
				if(i<(LINENUM-1)&&(m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND&&(m[i+1,j]&GETSHAPE)<SUPERENERGYDIAMOND){
					long temp=m[i,j];
					m[i,j]=m[i+1,j];
					m[i+1,j]=temp;
					bool check1=check();
					temp=m[i,j];
					m[i,j]=m[i+1,j];
					m[i+1,j]=temp;
					if(check1)
					{
						lineHint=i;
						columnHint=j;
						m[i,j]|=WITHHINT;
						return true;
					}
				}
			}
		}
		for(int i=LINENUM-1;i>=0;i--){
			for(int j=COLUMNNUM-1;j>=0;j--){
				if((m[i,j]&GETSHAPE)==SUPERENERGYDIAMOND){
					lineHint=i;
					columnHint=j;
					m[i,j]|=WITHHINT;
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Returns true when a move exists: either a super energy diamond is on the board, or some
	/// right or down swap of two cells with shapes below SUPERENERGYDIAMOND makes a match (tried in
	/// place and undone). Callers regenerate or shuffle while it returns false.
	/// </summary>
	private bool CheckNeedShuffle(){
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if(((m[i,j]&GETSHAPE)==SUPERENERGYDIAMOND)){
					return true;
				}
				
				if(j<(COLUMNNUM-1)&&(m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND&&(m[i,j+1]&GETSHAPE)<SUPERENERGYDIAMOND){
					long temp=m[i,j];
					m[i,j]=m[i,j+1];
					m[i,j+1]=temp;
					bool check1=check();
					temp=m[i,j];
					m[i,j]=m[i,j+1];
					m[i,j+1]=temp;
					if(check1){
						return true;
					}
				}
				if(i<(LINENUM-1)&&(m[i,j]&GETSHAPE)<SUPERENERGYDIAMOND&&(m[i+1,j]&GETSHAPE)<SUPERENERGYDIAMOND){
					long temp=m[i,j];
					m[i,j]=m[i+1,j];
					m[i+1,j]=temp;
					bool check1=check();
					temp=m[i,j];
					m[i,j]=m[i+1,j];
					m[i+1,j]=temp;
					if(check1){
						return true;
					}
				}
			}
		
		}
		return false;
		
	}
	/// <summary>
	/// Resolves a super energy sweep. The center is wiped and damages soil with SUPERENERGYVALUE,
	/// and every WILLSUPERENERGY cell is cleared with WILLSUPERENERGYVALUE and fires its own
	/// special. isSuperEnergySecondClear keeps SecondClear from resetting the running count, which
	/// is checked against the record at the end.
	/// </summary>
	private void ClearSuperEnergy(){
		isSuperEnergySecondClear=true;
		oneTimeClearDiamondNum=0;
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				interlinkOrder=0;
				if(((m[i,j]&SUPERENERGYCENTER)==SUPERENERGYCENTER)){
					oneTimeClearDiamondNum+=1;
					// The center is wiped completely before NormalClearSoil damages its
					// neighbours.
					m[i,j]=EMPTYDIAMOND;
					if(!isBoss)
					{
						NormalClearSoil(SUPERENERGYVALUE,i,j);
					}
					else
					{
						ClearSoilAndDiamond(SUPERENERGYVALUE,i,j);
					}
				}
				if((m[i,j]&WILLSUPERENERGY)==WILLSUPERENERGY){
					
					m[i,j]&=CLEARWILLSUPERENERGY;
					ClearSoilAndDiamond(WILLSUPERENERGYVALUE,i,j);
					if(!isBoss)
					{
						NormalClearSoil(WILLSUPERENERGYVALUE,i,j);
					}
					bool hasSecondClear=SecondClear(i,j);
				}
			}
		}
		if(oneTimeClearDiamondNum>rewardsArray[(int)Tool.RewardsType.BIGGESTCLEARDIAMONDNUM])
		{
			rewardsArray[(int)Tool.RewardsType.BIGGESTCLEARDIAMONDNUM]=oneTimeClearDiamondNum;
		}
		oneTimeClearDiamondNum=0;
		
	}
	/// <summary>
	/// Applies the marks left by matching and detonations. Shrink centers keep their new special
	/// but damage nearby soil, and a flying coin center pays 100. Shrink members, plain-triple
	/// cells, sweep centers and WILLSUPERENERGY cells are cleared, and display-only marks are
	/// stripped. Returns true when anything was removed, so GetArray runs another fall.
	/// </summary>
	private bool ClearShrinkAndRare(){
		bool hasFall=false;
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if((m[i,j]&SHRINKCENTER)==SHRINKCENTER){
					
					m[i,j]&=CLEARSHRINKCENTER;
					
					SpecialDiamondClearSoil(NORMALVALUE,i,j);
					if((m[i,j]&WITHCOINDIAMOND)==WITHCOINDIAMOND&&(m[i,j]&WITHFLY)==WITHFLY){
						m[i,j]=(m[i,j]&CLEARWITHCOINDIAMOND)&CLEARWITHFLY;
						//gold add
						totalCoinMark+=100;
						addCoin+=100;
					}
					
					hasFall=true;
				}
				if((m[i,j]&SHRINKMEMBER)==SHRINKMEMBER){
					interlinkOrder=0;
					m[i,j]=m[i,j]&CLEARSHRINKMEMBER&CLEARSHRINKCENTERLINE&CLEARSHRINKCENTERCOLUMN;
					NormalClearSoil(NORMALVALUE,i,j);
					bool hasSecondClear=SecondClear(i,j);
					hasFall=true;
				}
				if((m[i,j]&WITH3NORMALCLEAR)==WITH3NORMALCLEAR){
					m[i,j]&=CLEARWITH3NORMALCLEAR;
					NormalClearSoil(NORMALVALUE,i,j);
					hasFall=true;
				}
				// WILLFIRE and WILLTHUNDER cells were already emptied by their blast; only the
				// display marks remain to remove.
				m[i,j]=m[i,j]&CLEARWILLFIRE&CLEARFIRECENTER&CLEARWILLTHUNDER&CLEARTHUNDERCENTER&CLEARWITHSHOWCHALLENGEMARK;
				if(((m[i,j]&SUPERENERGYCENTER)==SUPERENERGYCENTER)){
					oneTimeClearDiamondNum+=1;
					m[i,j]=EMPTYDIAMOND;
					// A consumed sweep center leaves the on-board super energy count.
					superEnergyDiamondNum--;
					if(!isBoss)
					{
						NormalClearSoil(SUPERENERGYVALUE,i,j);
					}
					else
					{
						ClearSoilAndDiamond(SUPERENERGYVALUE,i,j);
					}
					hasFall=true;
				}
				if((m[i,j]&WILLSUPERENERGY)==WILLSUPERENERGY){
					interlinkOrder=0;
					m[i,j]&=CLEARWILLSUPERENERGY;
					ClearSoilAndDiamond(WILLSUPERENERGYVALUE,i,j);
					if(!isBoss)
					{
						NormalClearSoil(WILLSUPERENERGYVALUE,i,j);
					}
					bool hasSecondClear=SecondClear(i,j);
					hasFall=true;
				}
			}
		}
		return hasFall;
	}
	/// <summary>
	/// Pays for relics that broke free and empties their cells: fossil 300, crystlcv 200 and
	/// goldore 100 coins, the last two also counting planet rewards. Strips WITHFALLSOIL from every
	/// cell as well. Returns true when a cell was emptied and another fall is needed.
	/// </summary>
	private bool ClearWithFallSoil(){
		bool hasMove=false;
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				//has soil
				m[i,j]&=CLEARWITHFALLSOIL;
				if((m[i,j]&WITHSOILFOSSIL)==WITHSOILFOSSIL&&((m[i,j]&WITHFLY)==WITHFLY)){
					//fossil add
					totalCoinMark+=300;
					addCoin+=300;
					m[i,j]=EMPTYDIAMOND;
					hasMove=true;
				}
				else if((m[i,j]&WITHSOILCRYSTLCV)==WITHSOILCRYSTLCV&&((m[i,j]&WITHFLY)==WITHFLY)){
					//gold add
					rewardsArray[(int)Tool.RewardsType.BESTPLANET]++;//clear crystlcv bestplanet
					totalCoinMark+=200;
					addCoin+=200;
					m[i,j]=EMPTYDIAMOND;
					hasMove=true;
				}
				else if((m[i,j]&WITHSOILGOLDORE)==WITHSOILGOLDORE&&((m[i,j]&WITHFLY)==WITHFLY)){
					//gold add
					rewardsArray[(int)Tool.RewardsType.BETTERPLANET]++;//clear goldore betterplanet
					totalCoinMark+=100;
					addCoin+=100;
					m[i,j]=EMPTYDIAMOND;
					hasMove=true;
				}
			}
		}
		return hasMove;
	}
	/// <summary>
	/// Strips WITHDUSTFALL from every boss cell.
	/// </summary>
	private void ClearWithDustFall(){
		for (int i = 0; i < LINENUM; i++) {
			for (int j = 0; j < COLUMNNUM; j++) {
				bossArray[i,j]&=CLEARWITHDUSTFALL;
			}
		}
	}
	/// <summary>
	/// Turns the cell into a sweep center of shape type, records the type in superEnergyType, and
	/// marks every cell of that shape with no pending effect as WILLSUPERENERGY. The marked count
	/// is added to the running clear count, and ClearSuperEnergy or ClearShrinkAndRare later
	/// removes the cells.
	/// </summary>
	private void SymbolSuperEnergy(long type,int line,int column){
		
		isHasSuperEnergyExplode=true;//superenergy Clear Symbles Music
		m[line,column]=(m[line,column]&CLEARSHAPE&CLEARSUPERENERGYCENTER&CLEARWITHSUPERENERGY)|SUPERENERGYCENTER|type;
		int count=0;
		if(type-1>=0&&type-1<superEnergyType.Length)
		{
			superEnergyType[type-1]=true;
		}
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if((m[i,j]&GETSHAPE)==type&&((m[i,j]&GETWILLEFFECT)==0)){
					m[i,j]|=WILLSUPERENERGY;
					count++;
				}
			}
		}
		if(isChallenge){
			int s=CountChallenge(17,count+1,0);
			this.m[line,column]=this.m[line,column]|WITHSHOWCHALLENGEMARK;
			challengeMarkArray[line,column]=s;
		}
		oneTimeClearDiamondNum+=count;
	}
	/// <summary>
	/// Empties every cell; in boss levels all dust goes too.
	/// </summary>
	private void ClearAllArray(){
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++)
			{
				m[i,j]=EMPTYDIAMOND;
				if(isBoss)
				{
					bossArray[i,j]&=CLEARDUSTSHAPE;
				}
			}
		}
	}
	/// <summary>
	/// Shuffles every non-soil cell value, flags included, among the non-soil positions, while soil
	/// stays in place. The shuffle walks the list backward and swaps each entry with one at a
	/// random lower index.
	/// </summary>
	public void ShuffleToolEffect(){
		long[] shuffleArray=new long[LINENUM*COLUMNNUM];
		int blankLine=0;
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if((m[i,j]&GETSHAPE)<SOIL1DIAMOND)
				{
					shuffleArray[blankLine]=m[i,j];
					blankLine++;
				}
			}
		}
		for(int i=blankLine-1;i>=0;i--){
			int random=UnityEngine.Random.Range(0,i);
			long temp=shuffleArray[i];
			shuffleArray[i]=shuffleArray[random];
			shuffleArray[random]=temp;
		}
		blankLine=0;
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if((m[i,j]&GETSHAPE)<SOIL1DIAMOND)
				{
					m[i,j]=shuffleArray[blankLine];
					blankLine++;
				}
			}
		}
		
	}
	/// <summary>
	/// Spends a shuffle use only while input is open; GetArray performs the shuffle.
	/// </summary>
	public void ShuffleTool(){
		if(isAccept)
		{
			needShuffleTool=true;
			shuffleSingleMove--;
		}
	}
	public bool GetShuffle(){
		return needShuffle;
	}
	/// <summary>
	/// Updates and returns the remaining seconds while a game is running. Confirmed bonuses add 31
	/// or 91 seconds, and a paused board pushes the deadline out. Otherwise the remaining time is
	/// recomputed from finishTime.
	/// </summary>
	public int GetGameTime (){
		if(gameState == 0 && !isGamePause&&isGameBegin){
			if(addTimeStatusFinish==1)
			{
				gameTime+=31;
				finishTime=System.DateTime.Now.ToFileTime()+10000000*gameTime;
				addTimeStatusFinish=0;
			}
			else if(addTimeStatusFinish==2){
				gameTime+=91;
				finishTime=System.DateTime.Now.ToFileTime()+10000000*gameTime;
				addTimeStatusFinish=0;
			}
			else if(isTimePause){
				finishTime=gameTime*10000000+System.DateTime.Now.ToFileTime();
			}
			else
			{
				int fDate= (int)((finishTime-System.DateTime.Now.ToFileTime())/10000000);//remaining seconds
				// The new value is accepted unless it jumped ahead by 5 or more seconds (gameTime
				// 50 but only 30 left). In that case the deadline is moved so 50 remain, and the
				// view is told to show the pause screen.
				if(gameTime-fDate<5)
				{
					gameTime=fDate;
				}
				else{
					finishTime=gameTime*10000000+System.DateTime.Now.ToFileTime();
					isShowPause=true;
				}
				// At zero, the one-time extra 30 seconds (300,000,000 ticks) is granted if still
				// available.
				if(gameTime <= 0) {
					gameTime = 0;
					if(isAddTime){
						isAddTime=false;
						finishTime+=300000000;//30 second
						gameTime=30;
						useToolNumArray[(int)Tool.ToolType.ADD30TIME]=1;
					}
				}
			}
		}
		return (int)gameTime;
	}
	public bool GetIsShowPause(){
		if(isShowPause){
			isShowPause=false;
			return true;
		}
		else{
			return isShowPause;
		}
	}
	public int GetDepth(){
		return finishDepth;
	}
	/// <summary>
	/// Removes the WITHMAGICALDIAMOND marks the tool set.
	/// </summary>
	private void ClearWithMagical(){
		for (int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++)
			{
				m[i,j]&=CLEARWITHMAGICALDIAMOND;
			}
		}
	}
	/// <summary>
	/// Turns two random plain diamonds into specials, each with a 1 in 3 chance of fire, thunder or
	/// super energy, replacing the whole cell value. The two draws may pick the same cell. GetArray
	/// shows the result for one call and then treats the board as settled.
	/// </summary>
	public void MagicalTool(){
		if(isAccept){
			isAccept=false;
			useToolNumArray[(int)Tool.ToolType.MOREDIAMOND]++;
			if((lineHint>=0&&lineHint<=(LINENUM-1))&&(columnHint>=0&&columnHint<=(COLUMNNUM-1)))
			{
				m[lineHint,columnHint]&=CLEARWITHHINT;
			}
			ClearHint();
			useToolNum++;
			int changeline=UnityEngine.Random.Range(0,LINENUM);
			int changecolumn=UnityEngine.Random.Range(0,COLUMNNUM);
			// Draws again until the cell holds no special and has a shape below
			// SUPERENERGYDIAMOND.
			while((m[changeline,changecolumn]&WITHFIRE)==WITHFIRE||(m[changeline,changecolumn]&WITHTHUNDER)==WITHTHUNDER||(m[changeline,changecolumn]&WITHSUPERENERGY)==WITHSUPERENERGY||(m[changeline,changecolumn]&WITHSUPERSTAR)==WITHSUPERSTAR||(m[changeline,changecolumn]&GETSHAPE)>=SUPERENERGYDIAMOND)
			{
				changeline=UnityEngine.Random.Range(0,LINENUM);
				changecolumn=UnityEngine.Random.Range(0,COLUMNNUM);
			}
			int changeline1=UnityEngine.Random.Range(0,LINENUM);
			int changecolumn1=UnityEngine.Random.Range(0,COLUMNNUM);
			while((m[changeline1,changecolumn1]&WITHFIRE)==WITHFIRE||(m[changeline1,changecolumn1]&WITHTHUNDER)==WITHTHUNDER||(m[changeline1,changecolumn1]&WITHSUPERENERGY)==WITHSUPERENERGY||(m[changeline1,changecolumn1]&WITHSUPERSTAR)==WITHSUPERSTAR||(m[changeline1,changecolumn1]&GETSHAPE)>=SUPERENERGYDIAMOND)
			{
				changeline1=UnityEngine.Random.Range(0,LINENUM);
				changecolumn1=UnityEngine.Random.Range(0,COLUMNNUM);
			}
			int TFS1=UnityEngine.Random.Range(0, 3);
			int TFS2=UnityEngine.Random.Range(0, 3);
			if(TFS1==0)
			{
				m[changeline,changecolumn]=UnityEngine.Random.Range(1, 6)|WITHFIRE|WITHMAGICALDIAMOND;
			}
			else if(TFS1==1)
			{
				m[changeline,changecolumn]=UnityEngine.Random.Range(1, 6)|WITHTHUNDER|WITHMAGICALDIAMOND;
			}
			else if(TFS1==2)
			{
				m[changeline,changecolumn]=SUPERENERGYDIAMOND|WITHSUPERENERGY|WITHMAGICALDIAMOND;
			}
			if(TFS2==0)
			{
				m[changeline1,changecolumn1]=UnityEngine.Random.Range(1, 6)|WITHFIRE|WITHMAGICALDIAMOND;
			}
			else if(TFS2==1)
			{
				m[changeline1,changecolumn1]=UnityEngine.Random.Range(1, 6)|WITHTHUNDER|WITHMAGICALDIAMOND;
			}
			else if(TFS2==2)
			{
				m[changeline1,changecolumn1]=SUPERENERGYDIAMOND|WITHSUPERENERGY|WITHMAGICALDIAMOND;
			}
			//need clear
			isUseMagicalTool=true;
		}
	}
	/// <summary>
	/// Marks every non-soil special with WITHZOOM and closes input; DetonatorToolEffect fires them
	/// two GetArray calls later.
	/// </summary>
	public void DetonatorTool(){
		if(isAccept)
		{
			useToolNumArray[(int)Tool.ToolType.FULLBOMB]++;
			isAccept=false;
			if((lineHint>=0&&lineHint<=(LINENUM-1))&&(columnHint>=0&&columnHint<=(COLUMNNUM-1)))
			{
				m[lineHint,columnHint]&=CLEARWITHHINT;
			}
			ClearHint();
			useToolNum++;
			isUseDetonatorTool=true;
			for (int i = 0; i < LINENUM; i++) {
				for(int j=0;j<COLUMNNUM;j++){
					if((m[i,j]&GETSHAPE)<SOIL1DIAMOND){
						if((m[i,j]&WITHSUPERSTAR)==WITHSUPERSTAR)
						{
							m[i,j]|=WITHZOOM;							
						}
						else if((m[i,j]&WITHSUPERENERGY)==WITHSUPERENERGY)
						{
							m[i,j]|=WITHZOOM;
						}
						else if((m[i,j]&WITHTHUNDER)==WITHTHUNDER)
						{
							m[i,j]|=WITHZOOM;
						}
						else if((m[i,j]&WITHFIRE)==WITHFIRE)
						{
							m[i,j]|=WITHZOOM;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Fires every marked special. Super energy sweeps the least common shape, and thunder and fire
	/// detonate as usual. Coin cells anywhere on the board are cleared so they pay out.
	/// </summary>
	private void DetonatorToolEffect(){
		int type=GetLeastType();
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				if((m[i,j]&WITHZOOM)==WITHZOOM){
					if((m[i,j]&WITHSUPERENERGY)==WITHSUPERENERGY){
						m[i,j]&=CLEARWITHZOOM;
						if(type-1>=0&&type-1<superEnergyType.Length&&!superEnergyType[type-1])
						{
							SymbolSuperEnergy(type,i,j);
							rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]+=1;
						}
						else{
							m[i,j]=(m[i,j]&CLEARWITHSUPERENERGY)&CLEARSHAPE|WILLSUPERENERGY|type;
							rewardsArray[(int)Tool.RewardsType.SUPERENERGYNUM]+=1;
						}
					}
					else if((m[i,j]&WITHTHUNDER)==WITHTHUNDER){
						m[i,j]&=CLEARWITHZOOM;
						ThunderClear(i,j);
					}
					else if((m[i,j]&WITHFIRE)==WITHFIRE){
						m[i,j]&=CLEARWITHZOOM;
						FireClear(i,j);
					}
				}
				if((m[i,j]&WITHCOINDIAMOND)==WITHCOINDIAMOND){
					NormalClearSoil(NORMALVALUE,i,j);
				}
			}
		}
	}
	/// <summary>
	/// Returns the ordinary shape (1-5) with the fewest cells, ignoring shapes not present, with
	/// ties going to the lower shape. Counts [4,0,2,2,9] give shape 3. With no ordinary diamonds at
	/// all it returns 2.
	/// </summary>
	private int GetLeastType(){
		int[] diamondArray=new int[NORMALDIAMONDNUM];
		for(int i=0;i<LINENUM;i++){
			for(int j=0;j<COLUMNNUM;j++){
				long type=(m[i,j]&GETSHAPE);
				if(type>0&&type<=NORMALDIAMONDNUM)
				{
					diamondArray[type-1]++;
				}
			}
		}
		int least=1;
		for(int i=0;i<NORMALDIAMONDNUM;i++){
			if(diamondArray[i]!=0)
			{
				least=i;
				break;
			}
		}
		for(int i=0;i<NORMALDIAMONDNUM;i++){
			if(diamondArray[i]< diamondArray[least]&&diamondArray[i]!=0)
			{
				least=i;
			}
		}
		return least+1;
	}
	/// <summary>
	/// Writes a pair of soil rows, line and line+1, over columns beginC to endC-1. depth grows by
	/// 20 per call and selects the tables. The soilNum parameter hides the field of the same name,
	/// so the sine term uses the argument.
	/// </summary>
	void InitSoil(bool fallSoilFlag,int line,int beginC,int endC,int soilNum){
		goldoreNum=0;
		crystlcvNum=0;
		fossilNum=0;
		not1SoilNum=0;
		sDiamondNum=0;
		soil4Num=0;
		soil3Num=0;
		soil2Num=0;
		depth+=20;
		// Values by depth band. Passed by position, soil4, soil3 and soil2 fill InitOneLineSoil's
		// goldorePro, crystlcvPro and fossilPro slots. goldore, crystlcv, fossil and fossillimit
		// fill its goldoreT, crystlcvT, fossilT and totalRareNum slots.
		int soil4=0,soil3=0,soil2=0;
		int goldore=0,crystlcv=0,fossil=0;
		int fossillimit=0;
		if(depth<=100)
		{
			soil4=5;
			soil3=0;
			soil2=0;
			fossil=0;
			crystlcv=0;
			goldore=1;
			fossillimit=1;
		}
		else if(depth<=200){
			soil4=10;
			soil3=5;
			soil2=0;
			fossil=0;
			crystlcv=1;
			goldore=1;
			fossillimit=2;
		}
		else if(depth<=300){
			soil4=20;
			soil3=10;
			soil2=5;
			fossil=1;
			crystlcv=1;
			goldore=2;
			fossillimit=3;
		}
		else if(depth<=400){
			soil4=35;
			soil3=20;
			soil2=10;
			fossil=1;
			crystlcv=1;
			goldore=2;
			fossillimit=3;
		}
		else if(depth<=500){
			soil4=35;
			soil3=35;
			soil2=20;
			fossil=1;
			crystlcv=2;
			goldore=3;
			fossillimit=4;
		}
		else {
			soil4=35;
			soil3=35;
			soil2=35;
			fossil=2;
			crystlcv=3;
			goldore=4;
			fossillimit=5;
		}
		
		
		// Special chances out of 100000, with finishDepth/20 as integer division. finishDepth 0
		// and soilNum argument 16 give tempC = 8*sin(16 degrees), about 2.2, so threepro 2205,
		// firepro 735 and thunderpro 1102. By position, thunderpro fills the fire slot, firepro
		// the thunder slot and threepro the superenergy slot.
		double tempC=System.Math.Pow((finishDepth/20),(1.0/5))+8*System.Math.Sin(soilNum*PAI/180);
		int threepro=(int)(tempC*1000);	
		int firepro=(int)(tempC/3*1000);
		int thunderpro=(int)((tempC/2)*1000);
		// The six numbers after endC are the per-pair caps for SOIL5, SOIL3 and SOIL2 cells, then
		// their percent chances. The first pair, at depth 20, writes its first row only in columns
		// 1-6.
		if(depth<=40)
		{
			if(depth<=20){
				InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,1,7,0,0,3,0,0,10,thunderpro,firepro,threepro);
				InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,0,0,3,0,0,10,thunderpro,firepro,threepro);
			}
			else{
				InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,0,0,3,0,0,10,thunderpro,firepro,threepro);
				InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,0,0,3,0,0,10,thunderpro,firepro,threepro);
			}
		}
		else if(depth<=80){
			// Up to depth 80: at most 3 SOIL2 cells per pair, each with a Pro(12) chance.
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,0,0,3,0,0,12,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,0,0,3,0,0,12,thunderpro,firepro,threepro);
		}
		else if(depth<=120){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,0,0,4,0,0,12,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,0,0,4,0,0,14,thunderpro,firepro,threepro);
		}
		else if(depth<=160){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,0,1,4,0,10,16,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,0,1,4,0,10,16,thunderpro,firepro,threepro);
		}
		else if(depth<=200){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,0,1,4,0,10,18,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,0,1,4,0,10,18,thunderpro,firepro,threepro);
		}
		else if(depth<=240){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,0,1,4,0,12,20,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,0,1,4,0,12,20,thunderpro,firepro,threepro);
		}
		else if(depth<=280){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,1,2,4,5,12,22,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,1,2,4,5,12,22,thunderpro,firepro,threepro);
		}
		else if(depth<=320){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,1,2,4,6,15,24,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,1,2,4,6,25,24,thunderpro,firepro,threepro);
		}
		else if(depth<=360){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,1,2,5,7,15,26,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,1,2,5,7,15,26,thunderpro,firepro,threepro);
		}
		else if(depth<=400){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,1,2,5,8,17,28,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,1,2,5,8,17,28,thunderpro,firepro,threepro);
		}
		else if(depth<=440){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,1,2,5,9,17,30,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,1,2,5,9,17,30,thunderpro,firepro,threepro);
		}
		else if(depth<=480){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,5,10,19,32,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,5,10,19,32,thunderpro,firepro,threepro);
		}
		else if(depth<=520){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,5,11,20,34,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,5,11,20,34,thunderpro,firepro,threepro);
		}
		else if(depth<=560){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,5,12,21,35,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,5,12,21,35,thunderpro,firepro,threepro);
		}
		else if(depth<=600){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,5,13,22,36,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,5,13,22,36,thunderpro,firepro,threepro);
		}
		else if(depth<=640){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,5,14,23,37,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,5,14,23,37,thunderpro,firepro,threepro);
		}
		else if(depth<=680){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,5,15,24,38,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,5,15,24,38,thunderpro,firepro,threepro);
		}
		else if(depth<=720){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,6,16,25,39,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,6,16,25,39,thunderpro,firepro,threepro);
		}
		else if(depth<=760){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,6,17,26,40,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,6,17,26,40,thunderpro,firepro,threepro);
		}
		else if(depth<=800)
		{
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,3,6,18,27,41,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,3,6,18,27,41,thunderpro,firepro,threepro);
		}
		else if(depth<=840){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,4,6,19,28,42,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,4,6,19,28,42,thunderpro,firepro,threepro);
		}
		else if(depth<=880){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,4,6,20,29,43,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,4,6,20,29,43,thunderpro,firepro,threepro);
		}
		else if(depth<=920){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,2,4,6,21,30,44,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,2,4,6,21,30,44,thunderpro,firepro,threepro);
		}
		else if(depth<=960){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,6,22,31,45,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,6,22,31,45,thunderpro,firepro,threepro);
		}
		else if(depth<=1000){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,6,23,32,46,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,6,23,32,46,thunderpro,firepro,threepro);
		}
		else if(depth<=1040){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,6,24,33,47,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,6,24,33,47,thunderpro,firepro,threepro);
		}
		else if(depth<=1080){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,6,25,34,48,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,6,25,34,48,thunderpro,firepro,threepro);
		}
		else if(depth<=1120){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,6,26,35,49,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,6,26,35,49,thunderpro,firepro,threepro);
		}
		else if(depth<=1160){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,6,27,36,50,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,6,27,36,50,thunderpro,firepro,threepro);
		}
		else if(depth<=1200){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,6,28,37,51,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,6,28,37,51,thunderpro,firepro,threepro);
		}
		else if(depth<=1240){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,7,29,38,52,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,7,29,38,52,thunderpro,firepro,threepro);
		}
		else if(depth<=1280){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,4,7,30,39,53,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,4,7,30,39,53,thunderpro,firepro,threepro);
		}
		else if(depth<=1320){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,5,7,31,40,54,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,5,7,31,40,54,thunderpro,firepro,threepro);
		}
		else if(depth<=1360){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,5,7,32,41,55,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,5,7,32,41,55,thunderpro,firepro,threepro);
		}
		else if(depth<=1400){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,5,7,33,42,56,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,5,7,33,42,56,thunderpro,firepro,threepro);
		}
		else if(depth<=1440){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,3,5,7,34,43,57,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,3,5,7,34,43,57,thunderpro,firepro,threepro);
		}
		else if(depth<=1480){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,5,7,35,44,58,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,5,7,35,44,58,thunderpro,firepro,threepro);
		}
		else if(depth<=1520){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,5,7,36,45,59,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,5,7,36,45,59,thunderpro,firepro,threepro);
		}
		else if(depth<=1560){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,5,7,37,46,60,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,5,7,37,46,60,thunderpro,firepro,threepro);
		}
		else if(depth<=1600){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,5,7,38,47,61,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,5,7,38,47,61,thunderpro,firepro,threepro);
		}
		else if(depth<=1640){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,5,8,39,48,62,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,5,8,39,48,62,thunderpro,firepro,threepro);
		}
		else if(depth<=1680){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,5,8,40,49,63,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,5,8,40,49,63,thunderpro,firepro,threepro);
		}
		else if(depth<=1720){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,5,8,41,50,64,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,5,8,41,50,64,thunderpro,firepro,threepro);
		}
		else if(depth<=1760){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,6,8,42,51,65,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,6,8,42,51,65,thunderpro,firepro,threepro);
		}
		else if(depth<=1800){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,6,8,43,52,66,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,6,8,43,52,66,thunderpro,firepro,threepro);
		}
		else if(depth<=1840){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,6,8,44,53,67,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,6,8,44,53,67,thunderpro,firepro,threepro);
		}
		else if(depth<=1960){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,6,8,45,54,68,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,6,8,45,54,68,thunderpro,firepro,threepro);
		}
		else if(depth<=2000){
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line,beginC,endC,4,6,8,46,55,69,thunderpro,firepro,threepro);
			InitOneLineSoil(soil4,soil3,soil2,goldore,crystlcv,fossil,fossillimit,fallSoilFlag,line+1,beginC,endC,4,6,8,46,55,69,thunderpro,firepro,threepro);
		}
	}
	/// <summary>
	/// Fills one row of soil. While the pair has fewer than 13 harder cells, a cell may become
	/// SOIL5, SOIL3 or SOIL2, each tried in turn under its cap and chance; otherwise it becomes
	/// SOIL1. SOIL2 and SOIL1 cells may bury a fire, thunder or super energy diamond (at most 3 per
	/// pair), and SOIL1 cells without one may hold a relic, capped per type and per row.
	/// </summary>
	private void InitOneLineSoil(int goldorePro,int crystlcvPro,int fossilPro,int goldoreT,int crystlcvT,int fossilT,int totalRareNum,bool fallSoilFlag,int line,int beginC,int endC,int soil4TotalNum,int soil3TotalNum,int soil2TotalNum,int soil4,int soil3,int soil2,int fire,int thunder,int superenergy){
		int rareNum=0;
		for(int j=beginC;j<endC;j++)
		{
			bool hasFallFireThunderSuperEnergy=true;
			bool hasFallSoil=true;
			if(not1SoilNum<13)
			{
				//end up soil
				//vertices
				if((hasFallSoil)&&(soil4>0&&soil4Num<soil4TotalNum&&Pro(soil4))){
					this.m[line,j]=SOIL5DIAMOND;
					not1SoilNum+=1;
					soil4Num+=1;
					hasFallSoil=false;
				}
				//horizontal
				if((hasFallSoil)&&(soil3>0&&soil3Num<soil3TotalNum&&Pro(soil3))){
					this.m[line,j]=SOIL3DIAMOND;
					not1SoilNum+=1;
					soil3Num+=1;
					hasFallSoil=false;
				}
				//point
				if((hasFallSoil)&&(soil2>0&&soil2Num<soil2TotalNum&&Pro(soil2))){
					this.m[line,j]=SOIL2DIAMOND;
					not1SoilNum+=1;
					soil2Num+=1;
					hasFallSoil=false;
					if(sDiamondNum<3)
					{
						//fire
						if(hasFallFireThunderSuperEnergy&&(fire>0&&ProBig(fire))){
							int randomType=UnityEngine.Random.Range(1, 6);
							// A random shape 1-5 is buried in bits 24-27 next to the special flag.
							long type=SetSoilDiamondShape(randomType);
							this.m[line,j]|=WITHFIRE;
							this.m[line,j]|=type;
							sDiamondNum++;
							hasFallFireThunderSuperEnergy=false;
						}
						//thunder
						if(hasFallFireThunderSuperEnergy&&(thunder>0&&ProBig(thunder))){
							int randomType=UnityEngine.Random.Range(1, 6);
							long type=SetSoilDiamondShape(randomType);
							this.m[line,j]|=WITHTHUNDER;
							this.m[line,j]|=type;
							sDiamondNum++;
							hasFallFireThunderSuperEnergy=false;
						}
						//superenergy//
						if(hasFallFireThunderSuperEnergy&&(superenergy>0&&ProBig(superenergy)&&CanMakeSuperEnergyDiamond(line,j))){

							// Super energy is buried as shape 7, and only when no neighbour
							// already carries super energy.
							long type=SetSoilDiamondShape((int)SUPERENERGYDIAMOND);
							this.m[line,j]|=WITHSUPERENERGY;
							this.m[line,j]|=type;
							sDiamondNum++;
							hasFallFireThunderSuperEnergy=false;
						}
					}
				}
			}
			
			if(hasFallSoil)
			{
				
				
				this.m[line,j]=SOIL1DIAMOND;
				if(sDiamondNum<3)
				{
					//fire
					if(hasFallFireThunderSuperEnergy&&(fire>0&&ProBig(fire))){
						int randomType=UnityEngine.Random.Range(1, 6);
						long type=SetSoilDiamondShape(randomType);
						this.m[line,j]|=WITHFIRE;
						this.m[line,j]|=type;
						sDiamondNum++;
						hasFallFireThunderSuperEnergy=false;
					}
					//thunder
					if(hasFallFireThunderSuperEnergy&&(thunder>0&&ProBig(thunder))){
						int randomType=UnityEngine.Random.Range(1, 6);
						long type=SetSoilDiamondShape(randomType);
						this.m[line,j]|=WITHTHUNDER;
						this.m[line,j]|=type;
						sDiamondNum++;
						hasFallFireThunderSuperEnergy=false;
					}
					//superenergy//
					if(hasFallFireThunderSuperEnergy&&(superenergy>0&&ProBig(superenergy)&&CanMakeSuperEnergyDiamond(line,j))){
						
						long type=SetSoilDiamondShape((int)SUPERENERGYDIAMOND);
						this.m[line,j]|=WITHSUPERENERGY;
						this.m[line,j]|=type;
						sDiamondNum++;
						hasFallFireThunderSuperEnergy=false;
					}
				}
				if(hasFallFireThunderSuperEnergy){				
					bool hasFallDiffRare=true;
					if((hasFallDiffRare)&&(fossilPro>0&&fossilNum<fossilT&&rareNum<totalRareNum&&Pro(fossilPro))){
						fossilNum++;
						rareNum++;
						this.m[line,j]|=WITHSOILFOSSIL;
						hasFallDiffRare=false;
					}
					if((hasFallDiffRare)&&(crystlcvPro>0&&crystlcvNum<crystlcvT&&rareNum<totalRareNum&&Pro(crystlcvPro))){
						crystlcvNum++;
						rareNum++;
						this.m[line,j]|=WITHSOILCRYSTLCV;
						hasFallDiffRare=false;
					}
					if((hasFallDiffRare)&&(goldorePro>0&&goldoreNum<goldoreT&&rareNum<totalRareNum&&Pro(goldorePro))){
						goldoreNum++;
						rareNum++;
						this.m[line,j]|=WITHSOILGOLDORE;
						hasFallDiffRare=false;
					}
				}
				
				
			}
			// Soil made during play is flagged new for one call.
			if(fallSoilFlag)
			{
				this.m[line,j]|=WITHNEWSOIL;
			}
		}
	}
	/// <summary>
	/// False if any orthogonal neighbour has WITHSUPERENERGY. Cells not yet written in this pass
	/// still hold their previous contents.
	/// </summary>
	private bool CanMakeSuperEnergyDiamond(int line,int column){
		bool can=true;
		if(line>0){
			if((m[line-1,column]&WITHSUPERENERGY)==WITHSUPERENERGY)
			{
				can=false;
				return can;
			}
		}
		if(line<LINENUM-1){
			if((m[line+1,column]&WITHSUPERENERGY)==WITHSUPERENERGY)
			{
				can=false;
				return can;
			}
		}
		if(column>0){
			if((m[line,column-1]&WITHSUPERENERGY)==WITHSUPERENERGY)
			{
				can=false;
				return can;
			}
		}
		if(column<COLUMNNUM-1){
			if((m[line,column+1]&WITHSUPERENERGY)==WITHSUPERENERGY)
			{
				can=false;
				return can;
			}
		}
		return can;
	}
	/// <summary>
	/// Percent chance: Random.Range(1,101) draws 1-100, so Pro(v) succeeds with probability
	/// (v-1)/100, such as 29% for Pro(30).
	/// </summary>
	private bool Pro(int v){
		if(UnityEngine.Random.Range(1,101)<v)
		{
			return true;
		}
		else
			return false;
	}
	/// <summary>
	/// The same test on 1-100000, giving probability (v-1)/100000.
	/// </summary>
	private bool ProBig(int v){
		if(UnityEngine.Random.Range(1,100001)<v)
		{
			return true;
		}
		else
			return false;
	}
	//spetial tool change single move
	public void SetJumpChangeSingleMove(){
		// Arms the jump-change tool and opens input, whether or not input was open before.
		isJumpChangeSingleMoveFirst=true;
		isAccept=true;
		useToolNumArray[(int)Tool.ToolType.JUMPCHANGE]++;
		
	}
	/// <summary>
	/// Spends a clear use and arms the tool; the next tap picks the target.
	/// </summary>
	public void SetClearDiamondSingleMove(){
		if(isAccept)
		{
			isClearDiamondSingleMove=true;
			clearSingleMove--;
		}
	}
	/// <summary>
	/// A coin cell keeps only its coin and fly flags, so the fall pays 100 for it; any other cell
	/// is wiped.
	/// </summary>
	private void ClearDiamondSingleMove(int l ,int c){
		if((m[l,c]&WITHCOINDIAMOND)==WITHCOINDIAMOND){
			m[l,c]=WITHCOINDIAMOND|WITHFLY;
		}
		else{
			m[l,c]=EMPTYDIAMOND;
		}
	}
	/// <summary>
	/// Maps shape 1-7 to its value in bits 24-27; any other input gives the value for 1.
	/// </summary>
	private long SetSoilDiamondShape(int type){
		long type1=WITHSOILDIAMOND1;
		switch(type)
		{
		case 1:
			type1=WITHSOILDIAMOND1;
			break;
		case 2:
			type1=WITHSOILDIAMOND2;
			break;
		case 3:
			type1=WITHSOILDIAMOND3;
			break;
		case 4:
			type1=WITHSOILDIAMOND4;
			break;
		case 5:
			type1=WITHSOILDIAMOND5;
			break;
		case 6:
			type1=WITHSOILDIAMOND6;
			break;
		case 7:
			type1=WITHSOILDIAMOND7;
			break;
		}
		return type1;
	}
}
