/*
 * Draws and animates an 8x8 tile board from the bit-flagged cell words that a shared DiamondCore
 * exposes, and writes game results to PlayerPrefs. Start creates the core, allocates the grids and
 * builds one tile object per cell at world (column*4, -row*4). Update waits for the start help to
 * finish, then reports time and end-of-stage state, and returns early while any effect flag or
 * DiamondAction is set. On other frames it reads touch input, plays the shuffle or clear-all
 * sweep, copies the core's array into m and lets Effect turn each cell's flags into textures,
 * tags, spawned effects and movement targets. Diamond_M is reordered alongside the core's falls
 * and swaps so that index [row, column] always holds the object drawn for that cell.
 */
using UnityEngine;

public partial class Bejeweled : MonoBehaviour
{
    /// <summary>
    /// Set by SetStartHelp. TouchPlay uses it to turn mouse positions into world coordinates, so
    /// input can only be read after Start has run.
    /// </summary>
    private Camera camera;

    //无需序列化的变量
    private GameObject[,] Diamond_M;
    /// <summary>
    /// Allocated only by InitDust on the boss chip. UpdateDust and BossLevel index it directly, so
    /// they must not run on other chips.
    /// </summary>
    private GameObject[,] DustGameObject;
    /// <summary>
    /// Holds the clones made by NewRiseDiamond for rows from soilRisePosition downward. While
    /// SlowForRise is set, Effect sends them to (column*4, (lineNum-row)*4).
    /// </summary>
    private GameObject[,] RiseGameObjectTemp;
    /// <summary>
    /// Hint only spawns a wave while this reference is null or the object has been destroyed, so at
    /// most one wave exists at a time.
    /// </summary>
    private GameObject WaveGameObject;
    private GameObject RelicGameObject;
    /// <summary>
    /// The rotation cursor. It is created once, then re-parented to whichever tile carries
    /// WITHROTATE. When rotation stops or a tile empties, its renderer is turned off rather than
    /// the object being destroyed.
    /// </summary>
    private GameObject MouseGameObject;
    public GameObject LittleTimeGameObject;
    private GameObject Sound03GameObject;
    private GameObject[] Sound4GameObject;
    /// <summary>
    /// Static so that other scripts can reach the same core. Initialize creates it, and
    /// SetStartHelp immediately reads GetArray from it, so Initialize must run first.
    /// </summary>
    public static DiamondCore Diamond_core;
    /// <summary>
    /// Local copy of the core's cell words, read with DiamondCore bit masks. It is refreshed by
    /// SetStartHelp, by CheckForReLoad before a rebuild, and by UpdateDiamondArray just before each
    /// Effect pass.
    /// </summary>
    private long[,] m;
    /// <summary>
    /// Counts, per column, the tiles emptied so far in the current Effect pass. Effect reallocates
    /// it every pass, and ForEmptyDiamond uses it to stack refills and to index Fall_m.
    /// </summary>
    private int[] FallY;
    private long[,] Fall_m;
    private int[,] bossArray;
    /// <summary>
    /// Beam endpoints grouped into roomNum+2 = 6 groups of up to 64 positions. Effect reallocates
    /// it only when the core reports a super energy explosion; HaveSuperEnergy reads entry 0 of
    /// each group as the beam origin.
    /// </summary>
    private Vector3[,] superEnergyArray;
    /// <summary>
    /// Number of valid positions in each superEnergyArray group. A count of 0 or 1 draws no beam.
    /// </summary>
    private int[] superEnergyCount;
    private int[,] challengeMarkArray;
    private bool haveSuperEnergy;
    /// <summary>
    /// Effect sets this to the current tile's transform before calling UpdateDiamond, RotateDiamond
    /// and the other per-cell helpers, which spawn and parent effects at it. It only refers to the
    /// right tile inside that loop.
    /// </summary>
    private Transform transformTemp;
    private Vector3 StartPos, EndPos;
    private bool haveTouchStart = false;
    private bool RelicAnimationPlaying = false;
    /// <summary>
    /// Start of the idle-hint countdown. Setting it to secondTime (after a touch or an emptied
    /// tile) restarts the 5 second wait in TimerHint.
    /// </summary>
    public static float firstTime;
    public static float secondTime;
    private float period;
    /// <summary>
    /// While true, Update plays the shuffle animation and returns before clearing or Effect.
    /// CheckForReLoad clears it once rotateCount reaches moveTime+8.
    /// </summary>
    private bool reLoadFlag;
    private int rotateCount;
    /// <summary>
    /// Row counter for the clear-all sweep. CheckForClear raises it from 0 to lineNum, then parks
    /// it at 9 so that neither of its branches fires again.
    /// </summary>
    private int clearLine;
    private bool clearSoilFlag;
    /// <summary>
    /// Set in the frame the core makes new soil, so that the next Effect pass runs RiseSoil once
    /// before updating cells.
    /// </summary>
    private bool NewRiseDiamondFlag;
    private bool SlowForRise;
    /// <summary>
    /// Set by ForEmptyDiamond. When any cell emptied in this pass, Effect skips re-targeting every
    /// tile to its rest position.
    /// </summary>
    private bool haveEmpty;
    /// <summary>
    /// Set when a jump pair is given swap targets, so that the rest-position loop in Effect does
    /// not overwrite those targets.
    /// </summary>
    private bool NoNeedReturnPosition;
    private int GlobalLevel;
    private int Chip;
    //for Find GameObject
    private Quaternion quaternion = new Quaternion(0f, 0f, 0f, 1f);
    private string Untagged = "Untagged";
    private string FireTag = "FireTag";
    private string ThunderTag = "ThunderTag";
    private string SuperStarTag = "SuperStarTag";
    /// <summary>
    /// The tag stored on super-energy tiles. Its text differs from ThunderTag, so CompareTag keeps
    /// the two kinds of tile apart.
    /// </summary>
    private string SuperEnergyTag = "Thunder";
    private string CoinTag = "CoinTag";
    private string DustEmptyTag = "DustEmptyTag";
    //常数定义
    private const int lineNum = 8;//row
    private const int columnNum = 8;//column
    /// <summary>
    /// 14 is the board's middle on x: halfway between the first and last cell centres, (0 + 28) /
    /// 2. lineCenter is the same distance on the negative y axis.
    /// </summary>
    private const int columnCenter = 14;
    private const int lineCenter = -14;
    /// <summary>
    /// The chip number of the boss stage. AdditionLevel wraps chip back to 1 after 8.
    /// </summary>
    private const int BossChip = 8; //boss的Level
    private const int roomNum = 4;
    private const int rotateSpeed = -5;
    /// <summary>
    /// Both the idle seconds before TimerHint asks the core for a hint, and the remaining-time
    /// value at which ShowTime plays the low-time warning.
    /// </summary>
    private const int hintTime = 5;//每X秒闪动钻石
    private const int fireDepth = -1;
    private const int thunderDepth = -1;
    private const int hintDepth = -2;
    private const int fallSoilDepth = -1;
    private const int rareDepth = -6;
    /// <summary>
    /// Shape codes (m &amp; GETSHAPE) are compared against 9. Codes below 9 get the second flame
    /// effect and take part in the shuffle animation. Effects on codes of 9 or more are told not to
    /// play their sound.
    /// </summary>
    private const long BaseLevel = 9;
    private const float NormalMoveSpeed = 1f;
    private const int circleNum = 3;
    private const int REWARDSNUM = 7;
    //设定魔珠的延迟爆炸时间
    private float withMagicDiamondDelayTime = 0f;
    /// <summary>
    /// True after the first WITHJUMP cell of a pass has been stored in firstjump. The second
    /// WITHJUMP cell pairs with it and clears the flag.
    /// </summary>
    private bool havefirstjumpDiamond = false;
    private bool isChallengeMode; //挑战模式
    //测试
    private int TimeState = 0;
    private long Pretime = 0;

    /// <summary>
    /// Number of frames a tile takes to flip during the shuffle animation. The whole shuffle lasts
    /// moveTime+8 = 18 frames.
    /// </summary>
    private int moveTime = 10;
    /// <summary>
    /// Row of the first new-soil row found by NewRiseDiamond; -1 means no row is rising.
    /// </summary>
    private int soilRisePosition = -1;
    private float MoveSpeed = NormalMoveSpeed;
    private int[] rewardsArray = new int[REWARDSNUM];

    private int[] firstjump = new int[2];

    /// <summary>
    /// Start at -1 so that the first ShowSystemInfo call always differs from the core's value and
    /// writes it to PlayerPrefs.
    /// </summary>
    private int Coin = -1;
    private int Depth = -1;

    //公有变量
    public static ulong DiamondAction = 0; //锁,等于0时 代表exchange可以进行
    public static bool EffectPlaying = false;
    public static bool FirePlaying = false;
    public static bool ThunderPlaying = false;
    public static bool SuperEnergyPlaying = false;
    public static bool SuperStarPlaying = false;
    public static bool RelicAnimationFinish = false;
    public static bool BigPlaying = false;
    public static bool clearFlag = false;
    public static bool GameBeginFlag = false;
    public static bool pausegame = false;
    public static bool singleMovePlaying = false;//粉碎机
    public static bool StartHelpFlag = false;
    /// <summary>
    /// Destination of every flying rare-tile effect spawned by UpdateDiamond.
    /// </summary>
    public static Vector3 rareEndPosition = new Vector3(-12f, 0f, -6f);
    public static Color NormalColor = new Color(.5f, .5f, .5f, 1f);
    public static Color DarkColor = new Color(.2f, .2f, .2f, 1f);
    public GameObject HintPrefab, SandyPrefab, FallSoilBossPrefab, DiamondAndSoilPrefab,
                      DustPrefab, RelicPrefab, MousePrefab, SpiralPrefab, SpiralSmogPrefab,
                      StartHelpPrefab,TargetReachPrefab, BossStartPrefab,ChallengeSorcePrefab ,LittleTimePrefab;
    //暂时
    public GameObject[] ToaskPrefab;
    public GameObject[] BoomPrefab;
    public GameObject[] CataclysmgemExplodePrefab;
    public GameObject[] CrossgemExplodePrefab;
    public GameObject[] FlamegemExplodePrefab;
    public GameObject[] ShapedstonesExplodePrefab;
    public GameObject[] RarePrefab;
    public GameObject MenuSystem;
    public GameObject RewardPrefab, GameOverPrefab;
    public GameObject ShuffleButton, CleanGemButton;
    public GameObject TimePrefab;
    public GameObject StageDialog;
    public GameObject[] SuccessDialog;
    public bool GameState;
    public GameObject Sound03Prefab;
    /// <summary>
    /// The order matters. Initialize creates Diamond_core; SetStartHelp allocates Diamond_M and
    /// reads m from the core; InitDiamond fills Diamond_M from m; SetGreen then needs those tile
    /// objects to exist.
    /// </summary>
    void Start()
    {
        Initialize();

        SetStartHelp();

        InitDiamond();//初始化钻石的位置

        SetGreen();
    }

    void SetGreen() {
        // Marks row 4, columns 1 to 6, plus the two end cells of row 5: eight tiles in all.
        int centerRow = 4;
        for (int j = 1; j < 7; j++) {//set green
            Diamond_M[centerRow, j].GetComponent<DiamondAndSoilCtrl>().SetGreen();
        }
        Diamond_M[centerRow + 1, 0].GetComponent<DiamondAndSoilCtrl>().SetGreen();
        Diamond_M[centerRow + 1, columnNum - 1].GetComponent<DiamondAndSoilCtrl>().SetGreen();
    }

    void SetStartHelp()
    {
        // Holds Update in its waiting branch and disables the buttons until play begins.
        GameBeginFlag = false;
        BroadcastMessage("DisableButton");
        // Level 1, chip 1 shows help type 0 and level 1, chip 8 shows help type 1. Every other
        // stage sets StartHelpFlag at once, so the next Update calls InitBossLevel. With help
        // shown, Update waits until StartHelpFlag becomes true.
        if (GlobalLevel == 1 && this.Chip == 1) {
            GameObject temp = (GameObject)Instantiate(StartHelpPrefab, new Vector3(6.5f, -15f, 0f), Quaternion.identity);
            temp.GetComponent<StartHelpCtrl>().startHelpType = 0;
        } else if (GlobalLevel == 1 && this.Chip == 8) {
            GameObject temp = (GameObject)Instantiate(StartHelpPrefab, new Vector3(6.5f, -15f, 0f), Quaternion.identity);
            temp.GetComponent<StartHelpCtrl>().startHelpType = 1;
        } else {
            StartHelpFlag = true;
        }

        PlayerPrefs.SetInt("Isfirst", 1);
        PlayerPrefs.Save();
        // These arrays and m are prepared here rather than in InitDiamond, which reads them right
        // after this method returns.
        RiseGameObjectTemp = new GameObject[lineNum, columnNum];
        Diamond_M = new GameObject[lineNum, columnNum];
        m = Diamond_core.GetArray();
        camera = Camera.mainCamera;
    }

    void ShowGameBegin(bool isNormal)
    {
        // Calls ButtonCtrl.GetDiamond_core before spawning either the target banner or the boss
        // banner.
        ButtonCtrl.GetDiamond_core();
        if (isNormal) {
            Instantiate(TargetReachPrefab);
        } else {
            Instantiate(BossStartPrefab);
        }
    }

    void Update()
    {
        // Before the game begins, the only work done is one InitBossLevel call once StartHelpFlag
        // is raised.
        if (!GameBeginFlag) {
            if (StartHelpFlag) {
                InitBossLevel();//新建boos的画布
                StartHelpFlag = false;
            }
            return;
        }

        // Runs before the pause and effect checks, so time, end-of-stage state, coin and depth
        // keep updating while animations play.
        ShowSystemInfo();

        if (GameState || pausegame) {
            return;
        }

        // Any running effect or a nonzero DiamondAction blocks input, hints and board updates
        // until it ends.
        if (FirePlaying || ThunderPlaying || SuperEnergyPlaying ||
            SuperStarPlaying || BigPlaying || singleMovePlaying ||
            DiamondAction > 0 || pausegame) {
            return;
        }

        TimerHint();

        TouchPlay();
        //交换重新载入钻石的
        CheckForReLoad();

        // The shuffle animation owns the board, so clearing and Effect wait until CheckForReLoad
        // has rebuilt the tiles.
        if (reLoadFlag) {
            return;
        }

        //看是否是特效块，清除一列或更多
        CheckForClear();

        // During the clear-all sweep the board is not redrawn from m.
        if (clearFlag) {
            return;
        }

        // m is refreshed here, so Effect always works on the core's state from this frame; the
        // boss dust grid is refreshed only on the boss chip.
        UpdateDiamondArray();

        UpdateBossArray();

        Effect();
    }

    void UpdateDiamondArray()
    {
        m = Diamond_core.GetArray();
    }

    void UpdateBossArray()
    {
        if (this.Chip == BossChip) {
            bossArray = Diamond_core.GetBossArray();
        }
    }

    //根据m数组右侧的超级奖励码来播放各种特效
    void Effect()
    {
        // haveFit and temp1 remember the first WITHCHANGE cell of this pass, so that the second
        // one found can be swapped with it in Diamond_M.
        bool haveFit = false; // 跳跃动画
        Vector3 temp1 = new Vector3(0f, 0f, 0f);//跳跃动画
        haveSuperEnergy = false;
        haveEmpty = false;
        NoNeedReturnPosition = false;
        withMagicDiamondDelayTime = 0f;
        // Reset every pass, so refill stacking in ForEmptyDiamond starts again at 0 in each
        // column.
        FallY = new int[columnNum];
        Fall_m = Diamond_core.GetFallArray();
        if (Diamond_core.GetIsHasSuperEnergyExplode())
        {
            // Fresh storage is made only when the core reports a super energy explosion; otherwise
            // the earlier arrays stay as they were.
            superEnergyArray = new Vector3[roomNum + 2, lineNum * columnNum];
            superEnergyCount = new int[roomNum + 2];
        }
        // When the core reports that rotation has stopped, the cursor is hidden but kept for
        // reuse.
        if (Diamond_core.GetStopRotate() && MouseGameObject)
        {
            MouseGameObject.GetComponentInChildren<Renderer>().renderer.enabled = false;
        }
        // With sound on, the revert sound is replayed, or spawned the first time. With sound off,
        // an existing sound object is destroyed.
        if (Diamond_core.GetIsRevertMusic())
        {
            if (ButtonCtrl.SoundState)
            {
                if (Sound03GameObject)
                    Sound03GameObject.GetComponent<AudioSource>().Play();
                else
                    Sound03GameObject = (GameObject)Instantiate(Sound03Prefab);
            }
            else if (Sound03GameObject)
                Destroy(Sound03GameObject);

        }

        #region Range
        if (isChallengeMode) {
            challengeMarkArray = Diamond_core.GetChallengeMarkArray();
        }

        SetCurrentComboHitsSound();

        // In the frame soil is made, only the rising clones are built; cell updates wait for the
        // next pass, which first runs RiseSoil.
        if (Diamond_core.GetIsMakeNewSoil())
        {
            NewRiseDiamond();
            NewRiseDiamondFlag = true;
        }
        else
        {
            if (NewRiseDiamondFlag)
            {
                SlowForRise = RiseSoil();
                NewRiseDiamondFlag = false;
            }
            for (int i = 0; i < lineNum; i++)
            {

                for (int j = 0; j < columnNum; j++)
                {

                    // 跳跃的动画
                    if ((m[i, j] & DiamondCore.WITHCHANGE) == DiamondCore.WITHCHANGE)
                    {//fit
                        // Two cells flagged WITHCHANGE trade their tile objects, so each index
                        // again holds the tile now drawn there. The swapped cells get no other
                        // update in this pass.
                        if (haveFit)
                        {
                            GameObject temp = Diamond_M[(int)temp1.y, (int)temp1.x];
                            Diamond_M[(int)temp1.y, (int)temp1.x] = Diamond_M[i, j];
                            Diamond_M[i, j] = temp;
                        }
                        else
                        {
                            haveFit = true;
                            temp1 = new Vector3(j, i, 0);
                        }

                    }
                    else
                    {
                        // The per-cell helpers run in this order, and all of them rely on
                        // transformTemp pointing at this cell's tile.
                        transformTemp = Diamond_M[i, j].transform;
                        UpdateDiamond(i, j);
                        CenterPlay(i, j);
                        Hint(i, j);
                        RotateDiamond(i, j);
                        // Runs last, because it can move this tile to row 0 and shift the tiles
                        // above it down one row.
                        ForEmptyDiamond(i, j);

                    }
                }
            }

            // clearSoilFlag is set by CheckForClear and is also read by ForEmptyDiamond in the
            // loop above, so the spiral plays after the refills have been placed.
            if (clearSoilFlag)
            {
                SpiralAnimation();
                clearSoilFlag = false;
            }
            HaveSuperEnergy();

            // Skipped when a refill or a jump swap has set its own targets this pass. Otherwise
            // every tile is sent back to its rest position at MoveSpeed.
            if (!haveEmpty && !NoNeedReturnPosition)
            {
                for (int i = 0; i < lineNum; i++)
                {

                    for (int j = 0; j < columnNum; j++)
                    {
                        if (!pausegame)
                        {
                            Diamond_M[i, j].GetComponent<bejeweled_attribute>().Speed = MoveSpeed;
                            Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(new Vector3(j * 4, -i * 4, 0));
                            // Rising clones at or below soilRisePosition are sent upward to
                            // (column*4, (8 - row)*4) during the same pass.
                            if (SlowForRise && soilRisePosition <= i)
                                RiseGameObjectTemp[i, j].GetComponent<bejeweled_attribute>().AddTarget(new Vector3(j * 4, (lineNum - i) * 4, 0));
                        }
                    }
                }
                // After the rise has been targeted, the speed goes back to 1 for later moves.
                SlowForRise = false;
                MoveSpeed = NormalMoveSpeed;
            }
            if (Diamond_core.GetIsSuperStarExploder())
            {
                // The explosion was already spawned by UpdateDiamond in this pass, so the core's
                // flag is cleared to stop it being spawned again.
                Diamond_core.SetIsSuperStarExplodeFalse();
            }
        }
        #endregion
    }

    void ForEmptyDiamond(int i, int j)
    {
        // A shape of zero marks an emptied cell. Its tile is reset and retextured with the next
        // shape queued in Fall_m for that column.
        if ((m[i, j] & DiamondCore.GETSHAPE) == 0)
        {
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetAll(0);
            // The first cell emptied in a column reads Fall_m[7, j], the second Fall_m[6, j], and
            // so on up the column.
            long temp = Fall_m[(lineNum - FallY[j] - 1), j] & DiamondCore.GETSHAPE;
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetTexture(temp);
            Diamond_M[i, j].tag = Untagged;
            if (clearSoilFlag)
            {
                print("clearSoilFlag:" + clearSoilFlag);
                // In a clear-all, the top four rows start far below the board. For example, row 0
                // starts at y = -(8 - 0 + 3)*4 = -44. The lower rows start at (FallY - 3)*4.
                if (i < 4)
                {
                    Diamond_M[i, j].transform.position = new Vector3(j * 4, -(lineNum - i + 3) * 4, 0);
                }
                else
                    Diamond_M[i, j].transform.position = new Vector3(j * 4, (FallY[j] - 3) * 4, 0);
            }
            else
                Diamond_M[i, j].transform.position = new Vector3(j * 4, (FallY[j] + 1) * 4, 0);

            Diamond_M[i, j].GetComponent<bejeweled_attribute>().ClearTarget();
            // Moves this tile to index [0, j] and pushes rows 0 to i-1 down by one, matching the
            // core's gravity for that column.
            Cogradient(i, j, true);
            FallY[j]++;
            // Restarts the idle-hint countdown, because the board has changed.
            firstTime = secondTime;
            // Tells Effect not to re-target every tile this pass, so the refills keep the start
            // positions set here.
            haveEmpty = true;
            if (MouseGameObject)
            {
                MouseGameObject.GetComponentInChildren<Renderer>().renderer.enabled = false;
            }
        }
    }

    void UpdateDiamond(int i, int j)
    {
        //红钻石
        if ((m[i, j] & DiamondCore.WITHSOILFOSSIL) == DiamondCore.WITHSOILFOSSIL)
        {
            // A flying rare tile spawns a copy that flies to rareEndPosition and clears the tile's
            // rare overlay (SetRare(0)). A rare tile that is not flying shows overlay 1, 2 or 3 by
            // type.
            if ((m[i, j] & DiamondCore.WITHFLY) == DiamondCore.WITHFLY)
            {
                GameObject temp2 = (GameObject)Instantiate(RarePrefab[0], new Vector3(j * 4, -i * 4, rareDepth), Quaternion.identity);
                temp2.GetComponent<RareFly>().AddTarget(rareEndPosition);
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(0);
            }
            else
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(1);
        }
        //绿钻石
        else if ((m[i, j] & DiamondCore.WITHSOILCRYSTLCV) == DiamondCore.WITHSOILCRYSTLCV)
        {
            if ((m[i, j] & DiamondCore.WITHFLY) == DiamondCore.WITHFLY)
            {
                GameObject temp2 = (GameObject)Instantiate(RarePrefab[1], new Vector3(j * 4, -i * 4, rareDepth), Quaternion.identity);
                temp2.GetComponent<RareFly>().AddTarget(rareEndPosition);
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(0);
            }
            else
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(2);
        }
        //黄钻石
        else if ((m[i, j] & DiamondCore.WITHSOILGOLDORE) == DiamondCore.WITHSOILGOLDORE)
        {
            if ((m[i, j] & DiamondCore.WITHFLY) == DiamondCore.WITHFLY)
            {
                GameObject temp2 = (GameObject)Instantiate(RarePrefab[2], new Vector3(j * 4, -i * 4, rareDepth), Quaternion.identity);
                temp2.GetComponent<RareFly>().AddTarget(rareEndPosition);
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(0);
            }
            else
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetRare(3);
        }
        //响铃
        else if ((m[i, j] & DiamondCore.WITHCOINDIAMOND) == DiamondCore.WITHCOINDIAMOND &&
            (m[i, j] & DiamondCore.WITHFLY) == DiamondCore.WITHFLY)
        {
            GameObject temp2 = (GameObject)Instantiate(RarePrefab[3], new Vector3(j * 4, -i * 4, rareDepth), Quaternion.identity);
            temp2.GetComponent<RareFly>().AddTarget(rareEndPosition);
        }


        //金币
        if ((m[i, j] & DiamondCore.WITHCOINDIAMOND) == DiamondCore.WITHCOINDIAMOND)
        {
            if (!Diamond_M[i, j].CompareTag(CoinTag))
            {
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetCoin();
                Diamond_M[i, j].tag = CoinTag;
                Diamond_M[i, j].transform.position = transformTemp.position;
            }
        }
        //火焰
        else if ((m[i, j] & DiamondCore.WITHFIRE) == DiamondCore.WITHFIRE)
        {
            if (!Diamond_M[i, j].CompareTag(FireTag))
            {
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetTexture(m[i, j] & DiamondCore.GETSHAPE);

                GameObject effect = (GameObject)Instantiate(FlamegemExplodePrefab[1], transformTemp.position, Quaternion.identity);
                effect.transform.parent = transformTemp;
                Diamond_M[i, j].tag = FireTag;
                // Shapes below 9 get a second flame layer. For 9 and above, the effect is told not
                // to play its sound.
                if ((m[i, j] & DiamondCore.GETSHAPE) < BaseLevel)
                {
                    GameObject secEffect = (GameObject)Instantiate(FlamegemExplodePrefab[0], transformTemp.position, Quaternion.identity);
                    secEffect.transform.parent = transformTemp;
                }
                else
                {
                    effect.GetComponent<DiamondEffectCtrl>().stopPlaySoundOnce = true;
                }
            }
        }
        //雷电
        else if ((m[i, j] & DiamondCore.WITHTHUNDER) == DiamondCore.WITHTHUNDER)
        {
            if (!Diamond_M[i, j].CompareTag(ThunderTag))
            {
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetTexture(m[i, j] & DiamondCore.GETSHAPE);

                GameObject effect = (GameObject)Instantiate(CrossgemExplodePrefab[0], transformTemp.position, Quaternion.identity);
                effect.transform.parent = transformTemp;
                Diamond_M[i, j].tag = ThunderTag;
                if ((m[i, j] & DiamondCore.GETSHAPE) >= BaseLevel)
                {
                    effect.GetComponent<DiamondEffectCtrl>().stopPlaySoundOnce = true;
                }
            }
        }
        //超级
        else if ((m[i, j] & DiamondCore.WITHSUPERSTAR) == DiamondCore.WITHSUPERSTAR)
        {
            if (!Diamond_M[i, j].CompareTag(SuperStarTag))
            {
                GameObject temp1 = (GameObject)Instantiate(CataclysmgemExplodePrefab[0], transformTemp.position, Quaternion.identity);
                temp1.transform.parent = transformTemp;
                Diamond_M[i, j].tag = SuperStarTag;
            }
            // The explosion fires while the core's flag is set. It spawns one effect along the
            // tile's row at x = 14 and one along its column at y = -14, the board's middle in each
            // case.
            if (Diamond_core.GetIsSuperStarExploder())
            {
                SuperStarPlaying = true;
                Instantiate(CataclysmgemExplodePrefab[1], new Vector3(14f, transformTemp.position.y, transformTemp.position.z), Quaternion.identity);
                Instantiate(CataclysmgemExplodePrefab[2], new Vector3(transformTemp.position.x, -14f, transformTemp.position.z), Quaternion.identity);
            }
        }
        //五角星
        else if ((m[i, j] & DiamondCore.WITHSUPERENERGY) == DiamondCore.WITHSUPERENERGY &&
            !Diamond_M[i, j].CompareTag(SuperEnergyTag))
        {
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetTexture(m[i, j] & DiamondCore.GETSHAPE);
            GameObject temp = (GameObject)Instantiate(ShapedstonesExplodePrefab[0], transformTemp.position, Quaternion.identity);
            temp.transform.parent = transformTemp;
            Diamond_M[i, j].tag = SuperEnergyTag;
            if ((m[i, j] & DiamondCore.GETSHAPE) >= BaseLevel)
            {
                temp.GetComponent<DiamondEffectCtrl>().stopPlaySoundOnce = true;
            }
        }

        //魔珠
        if ((m[i, j] & DiamondCore.WITHMAGICALDIAMOND) == DiamondCore.WITHMAGICALDIAMOND)
        {
            // A beam is drawn from a fixed point at (29, -1) to the tile. Take a tile at (0, 0):
            // varX = 29 and varY = -1, so k ≈ -0.0345 and atan gives about -2°. Since varX >= 0,
            // 180 is added, giving about 178°. The length scale is sqrt(842)/20 ≈ 1.45.
            Vector3 mousePosition = new Vector3(29f, -1f, 0f);
            float varX = mousePosition.x - transformTemp.position.x;
            float varY = mousePosition.y - transformTemp.position.y;
            // The tiny offsets keep the division finite when the tile lies directly below or above
            // the fixed point (varX = 0).
            float k = (varY + 0.00001f) / (varX + 0.00001f);
            float rotateTemp = Mathf.Atan(k) * 180 / 3.1415926f;
            if (varX >= 0)
            {
                rotateTemp += 180;
            }
            float scaleX = Mathf.Sqrt(varX * varX + varY * varY) / 20;
            GameObject tempb = (GameObject)Instantiate(ToaskPrefab[0], mousePosition, Quaternion.AngleAxis(rotateTemp, new Vector3(0, 0, 1)));
            tempb.transform.localScale = new Vector3(scaleX, 1f, 1f);
            tempb.GetComponent<ExplodeCtrl>().delayTime = withMagicDiamondDelayTime;
            Diamond_M[i, j].transform.position = new Vector3(j * 4, -i * 4, -1.5f);
            GameObject tempc = (GameObject)Instantiate(ToaskPrefab[1], Diamond_M[i, j].transform.position, Quaternion.identity);
            tempc.GetComponent<ExplodeCtrl>().delayTime = withMagicDiamondDelayTime;
            tempc.GetComponent<ExplodeCtrl>().setDirectionalLight(0.4f);
            // The tile enlarges after its beam, 0.5 s later than the beam's delay. BigPlaying
            // makes Update return until the effect ends.
            Diamond_M[i, j].GetComponent<BigCtrl>().StartBigCtrl = true;
            Diamond_M[i, j].GetComponent<BigCtrl>().delayTime = withMagicDiamondDelayTime + 0.5f;
            BigPlaying = true;
            withMagicDiamondDelayTime += 0.5f;
        }
        //单向冲锋池
        if ((m[i, j] & DiamondCore.WITHJUMP) == DiamondCore.WITHJUMP)
        {
            Diamond_M[i, j].transform.position = new Vector3(j * 4, -i * 4, -1.5f);
            Diamond_M[i, j].transform.localScale *= 1.3f;
            // The second WITHJUMP cell found in the scan pairs with the stored first one. Both
            // move at distance/10, so the swap takes a fixed number of steps: 8 units apart gives
            // a speed of 0.8.
            if (havefirstjumpDiamond)
            {
                float totalDistance = Vector3.Distance(
                 Diamond_M[i, j].transform.position,
                 Diamond_M[firstjump[0], firstjump[1]].transform.position);


                MoveSpeed = totalDistance / 10;
                Diamond_M[i, j].GetComponent<bejeweled_attribute>().Speed = totalDistance / 10;
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().Speed = totalDistance / 10;

                Diamond_M[i, j].GetComponent<bejeweled_attribute>().isJumpChange = true;
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().isJumpChange = true;

                Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(Diamond_M[firstjump[0], firstjump[1]].transform.position);
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().AddTarget(Diamond_M[i, j].transform.position);

                //设置一个无用的添加目标,鬼知道为什么会有bug，记住是为了互换到另一边再换回原始位置
                Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(Diamond_M[i, j].transform.position);
                Diamond_M[firstjump[0], firstjump[1]].GetComponent<bejeweled_attribute>().AddTarget(Diamond_M[firstjump[0], firstjump[1]].transform.position);
                // Clearing the flag lets a later pair form in another pass. NoNeedReturnPosition
                // stops Effect from replacing these targets with rest positions.
                havefirstjumpDiamond = false;

                BigPlaying = true;
                NoNeedReturnPosition = true;
            }
            else
            {
                // Stored until the next WITHJUMP cell in scan order is reached.
                firstjump[0] = i;
                firstjump[1] = j;
                havefirstjumpDiamond = true;
            }
        }
        //双向冲锋池
        if ((m[i, j] & DiamondCore.WITHZOOM) == DiamondCore.WITHZOOM)
        {
            Diamond_M[i, j].transform.position = new Vector3(j * 4, -i * 4, -1.5f);
            Diamond_M[i, j].GetComponent<BigCtrl>().StartBigCtrl = true;
            BigPlaying = true;
        }
        //炸弹
        if ((m[i, j] & DiamondCore.WITHCLEARSINGLEMOVE) == DiamondCore.WITHCLEARSINGLEMOVE)
        {
            #region old
            // Raised to z = -1.5 to draw in front. The tile grows with lifeTime 1, and explosion
            // prefab 0 plays both at a fixed screen point and at the tile.
            Diamond_M[i, j].transform.position = new Vector3(j * 4, -i * 4, -1.5f);
            Diamond_M[i, j].GetComponent<BigCtrl>().lifeTime = 1;
            Diamond_M[i, j].GetComponent<BigCtrl>().StartBigCtrl = true;

            Instantiate(BoomPrefab[0], new Vector3(-10f, -9.1f, 0f), Quaternion.identity);
            Instantiate(BoomPrefab[0], transformTemp.position, Quaternion.identity);
            // The bomb flies from the button's position to this tile. singleMovePlaying holds
            // Update until the bomb is done.
            GameObject bombTemp = (GameObject)Instantiate(BoomPrefab[1], ButtonCtrl.BomberPosition, Quaternion.identity);
            bombTemp.GetComponent<BombCtrl2>().EndPosition = transformTemp.position;
            singleMovePlaying = true;
            #endregion
        }
        // Tiles with shape 9 or more (circleNum squared) in rows 6 and 7 are drawn dark; every
        // other tile is set to the normal grey.
        if ((m[i, j] & DiamondCore.GETSHAPE) >= circleNum * circleNum && i > 5)
        {
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetColor(DarkColor);
        }
        else
        {
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetColor(NormalColor);
        }

        //初始0级，悬空0状态
        if (this.Chip != BossChip)
        {
            // Extracts the soil level from its bit field. A level of 0 retextures the tile with
            // its shape, except on super-energy and coin cells, whose textures were set above.
            int temp1 = (int)((m[i, j] & DiamondCore.GETWITHSOILDIAMONDSHAPE) >> DiamondCore.WITHSOILDIAMONDMOVE);
            if (temp1 == 0 && (m[i, j] & DiamondCore.WILLSUPERENERGY) != DiamondCore.WILLSUPERENERGY &&
                (m[i, j] & DiamondCore.SUPERENERGYCENTER) != DiamondCore.SUPERENERGYCENTER && (m[i, j] & DiamondCore.WITHCOINDIAMOND) != DiamondCore.WITHCOINDIAMOND)
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetTexture(m[i, j] & DiamondCore.GETSHAPE);
            Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetHide(temp1);
        }
    }

    void HaveSuperEnergy()
    {
        // For each of the six groups with entries, one beam runs from entry 0 to each other entry.
        // With 4 entries that makes 3 beams, delayed 0, 0.05 and 0.10 s.
        if (haveSuperEnergy)
        {
            haveSuperEnergy = false;
            for (int i = 0; i < roomNum + 2; i++)
            {
                float delaytime = 0;
                if (superEnergyCount[i] != 0)
                {
                    for (int j = 1; j < superEnergyCount[i]; j++)
                    {
                        float varX = superEnergyArray[i, 0].x - superEnergyArray[i, j].x;
                        float varY = superEnergyArray[i, 0].y - superEnergyArray[i, j].y;
                        float k = (varY + 0.00001f) / (varX + 0.00001f);
                        float rotateTemp = Mathf.Atan(k) * 180 / 3.1415926f;
                        if (varX >= 0)
                        {
                            rotateTemp += 180;
                        }
                        // Length is distance/30. The texture's v scale is set to the same value,
                        // so the image repeats along the beam instead of stretching.
                        float scaleX = Mathf.Sqrt(varX * varX + varY * varY) / 30;
                        GameObject temp = (GameObject)Instantiate(ShapedstonesExplodePrefab[3],
                            superEnergyArray[i, 0], Quaternion.AngleAxis(rotateTemp, new Vector3(0, 0, 1)));

                        temp.transform.FindChild("PlayPicture").renderer.material.SetTextureScale("_MainTex", new Vector2(1, scaleX));
                        temp.transform.localScale = new Vector3(scaleX, 1f, 1f);
                        temp.GetComponent<ExplodeCtrl>().setDirectionalLight(0.4f);
                        temp.GetComponent<ExplodeCtrl>().delayTime = delaytime;
                        delaytime += 0.05f;
                    }
                    SuperEnergyPlaying = true;
                }
            }
        }
    }

    void SetCurrentComboHitsSound()//getcombohit
    {
        // Combo counts above 3 are clamped, so 5 hits plays "Sound43" and 1 hit plays "Sound41".
        int hits = Diamond_core.GetCurrentComboHits();
        if (hits > 0)
        {
            if (hits > 3)
                hits = 3;
            SetSound("Sound4" + hits);
        }
    }

    void InitBossLevel()
    {
        pausegame = false;

        // Challenge mode ignores the boss chip: it keeps the spiral and depth UI and shows the
        // boss banner.
        isChallengeMode = (PlayerPrefs.GetInt("ChallengeMode", 0) == 1);
        if (isChallengeMode) {
            CtrlSpiralAndDepth(true);
            ShowGameBegin(false);
        } else {
            //Boss 层图画
            if (this.Chip == BossChip) {
                // On the boss chip the dust grid and relic are built from the boss array, and the
                // spiral and depth UI is hidden.
                bossArray = Diamond_core.GetBossArray();
                InitDust();
                InitRelic();
                //隐藏Spiral和Depth
                CtrlSpiralAndDepth(false);
                ShowGameBegin(false);
            } else {//恢复Spiral和Depth
                CtrlSpiralAndDepth(true);
                ShowGameBegin(true);
            }
        }
    }

    void CtrlSpiralAndDepth(bool enabled)
    {
        // Relies on these exact child names under MenuSystem/GameUI. The line is turned on or off
        // and set to GlobalLevel, and all six depth digits follow the same flag.
        Transform menuSystem = GameObject.Find("MenuSystem").transform.FindChild("GameUI");
        menuSystem.transform.FindChild("Line").renderer.enabled = enabled;
        menuSystem.transform.FindChild("Line").GetComponent<LineCtrl>().SetLine(GlobalLevel);
        menuSystem.transform.FindChild("SpiralLeft").GetComponent<GameUISpiralCtrl>().SetTexture(enabled);
        menuSystem.transform.FindChild("SpiralRight").GetComponent<GameUISpiralCtrl>().SetTexture(enabled);
        menuSystem.transform.FindChild("DepthLeft").FindChild("Score_0").renderer.enabled = enabled;
        menuSystem.transform.FindChild("DepthLeft").FindChild("Score_1").renderer.enabled = enabled;
        menuSystem.transform.FindChild("DepthLeft").FindChild("Score_2").renderer.enabled = enabled;
        menuSystem.transform.FindChild("DepthRight").FindChild("Score_0").renderer.enabled = enabled;
        menuSystem.transform.FindChild("DepthRight").FindChild("Score_1").renderer.enabled = enabled;
        menuSystem.transform.FindChild("DepthRight").FindChild("Score_2").renderer.enabled = enabled;
    }

    void InitTimer()
    {
        firstTime = Time.time;
    }

    void TimerHint()
    {
        // Measured with Time.time. If firstTime was 10 and it is now 15.1, the period is 5.1,
        // which is over hintTime, so the core is asked for a hint and the countdown restarts.
        secondTime = Time.time;
        period = secondTime - firstTime;
        if (period > hintTime)
        {
            Diamond_core.SetHint();
            firstTime = secondTime;
        }
    }

    void UpdateDust(int i, int j)
    {
        // Gives the dust tile the current level before setting its texture from the dust shape
        // bits.
        DustCtrl temp = DustGameObject[i, j].GetComponent<DustCtrl>();
        temp.levelIndex = GlobalLevel;
        temp.SetTexture(bossArray[i, j] & DiamondCore.GETDUSTSHAPE);
    }

    void BossLevel(int i, int j)
    {
        // The tag ensures an emptied dust cell is retextured only once. A new dust flag re-enables
        // the tile and clears the tag again.
        if ((bossArray[i, j] & DiamondCore.GETDUSTSHAPE) == 0 && !DustGameObject[i, j].CompareTag(DustEmptyTag))
        {
            UpdateDust(i, j);
            DustGameObject[i, j].tag = DustEmptyTag;
        }
        if ((bossArray[i, j] & DiamondCore.WITHDUSTFALL) == DiamondCore.WITHDUSTFALL)
        {
            Instantiate(FallSoilBossPrefab, transformTemp.position, Quaternion.identity);
            UpdateDust(i, j);
        }

        if ((bossArray[i, j] & DiamondCore.WITHNEWDUST) == DiamondCore.WITHNEWDUST)
        {
            DustGameObject[i, j].transform.GetComponent<DustCtrl>().SetEnable(true);
            DustGameObject[i, j].tag = Untagged;
            UpdateDust(i, j);

        }
    }

    void RotateDiamond(int i, int j)
    {
        // Only one cursor exists: each rotating cell re-parents the same object, and its renderer
        // is switched back on.
        if ((m[i, j] & DiamondCore.WITHROTATE) == DiamondCore.WITHROTATE)//旋转光标
        {
            if (!MouseGameObject)
            {
                MouseGameObject = (GameObject)Instantiate(MousePrefab, transformTemp.position, Quaternion.identity);
                MouseGameObject.transform.parent = transformTemp;
            }
            else
            {
                MouseGameObject.transform.position = transformTemp.position;
                MouseGameObject.transform.parent = transformTemp;
                MouseGameObject.GetComponentInChildren<Renderer>().renderer.enabled = true;

            }
        }
    }

    void Hint(int i, int j)
    {
        if ((m[i, j] & DiamondCore.WITHHINT) == DiamondCore.WITHHINT && !WaveGameObject)//产生波浪框
        {
            WaveGameObject = (GameObject)Instantiate(HintPrefab, new Vector3(j * 4, -i * 4, hintDepth), quaternion);
            WaveGameObject.transform.parent = transform;
        }
    }

    GameObject GenGameObject(GameObject DiamondObject, GameObject OldGameobject)
    {
        // The replacement keeps the old tile's Number bit id and parent, and starts at the origin
        // until it gets a target.
        ulong temp = OldGameobject.GetComponent<bejeweled_attribute>().Number;
        Destroy(OldGameobject);
        GameObject TempGameObject = (GameObject)Instantiate(DiamondObject, Vector3.zero, Quaternion.identity);
        TempGameObject.GetComponent<bejeweled_attribute>().Number = temp;
        TempGameObject.transform.parent = transform;
        return TempGameObject;
    }

    bool haveShrink(long type, int x, int y, int i, int j)
    {
        // Returns true and sends the tile to cell (x, y) only when it is a shrink member of the
        // given shape.
        if ((m[i, j] & DiamondCore.SHRINKMEMBER) == DiamondCore.SHRINKMEMBER && (m[i, j] & DiamondCore.GETSHAPE) == type)
        {
            Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(new Vector3(y * 4, -x * 4, 0));
            return true;
        }
        else
            return false;
    }

    void ShrinkMember(int i, int j)
    {
        // Reads the centre row and column stored in the cell's bits and moves the tile to that
        // centre.
        int inix = (int)((m[i, j] & DiamondCore.GETSHRINKCENTERLINE) >> DiamondCore.SHRINKCENTERLINEMOVE);
        int iniy = (int)((m[i, j] & DiamondCore.GETSHRINKCENTERCOLUMN) >> DiamondCore.SHRINKCENTERCOLUMNMOVE);
        Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(new Vector3(iniy * 4, -inix * 4, 0));
    }

    void SpiralAnimation()
    {
        // Two spirals, one for each side, and seven smoke puffs, all parented to the board object.
        GameObject temp = (GameObject)Instantiate(SpiralPrefab, new Vector3(-4.8f, -10, 0), Quaternion.identity);
        temp.GetComponent<SpiralCtrl>().leftOrRight = false;
        GameObject temp1 = (GameObject)Instantiate(SpiralPrefab, new Vector3(32.5f, -10, 0), Quaternion.identity);
        temp1.GetComponent<SpiralCtrl>().leftOrRight = true;
        GameObject temp2 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(-5, -12, 0), Quaternion.identity);
        GameObject temp3 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(33, -12, 0), Quaternion.identity);
        GameObject temp4 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(-10, 0, 0), Quaternion.identity);
        GameObject temp5 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(-5, 0, 0), Quaternion.identity);
        GameObject temp6 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(8, 0, 0), Quaternion.identity);
        GameObject temp7 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(22, 0, 0), Quaternion.identity);
        GameObject temp8 = (GameObject)Instantiate(SpiralSmogPrefab, new Vector3(35, 0, 0), Quaternion.identity);

        temp.transform.parent = transform;
        temp1.transform.parent = transform;
        temp2.transform.parent = transform;
        temp3.transform.parent = transform;
        temp4.transform.parent = transform;
        temp5.transform.parent = transform;
        temp6.transform.parent = transform;
        temp7.transform.parent = transform;
        temp8.transform.parent = transform;
    }

    void NewRiseDiamond()
    {
        SpiralAnimation();

        soilRisePosition = -1;
        for (int i = 0; i < lineNum; i++)
        {
            // Column 0 alone decides which rows are new soil. The first such row fixes
            // soilRisePosition and the speed: row 6 gives 0.04*(8-6) = 0.08.
            if ((m[i, 0] & DiamondCore.WITHNEWSOIL) == DiamondCore.WITHNEWSOIL)
            {
                if (soilRisePosition == -1)
                {
                    MoveSpeed = 0.04f * (lineNum - i);
                    soilRisePosition = i;//只能DE一次
                }
                for (int j = 0; j < columnNum; j++)
                {
                    // Clones the tile that sits soilRisePosition rows higher, at that tile's
                    // position. Its material is copied so the clone's look is independent of the
                    // source tile.
                    RiseGameObjectTemp[i, j] = (GameObject)Instantiate(
                        Diamond_M[i - soilRisePosition, j],
                        new Vector3(j * 4, -(i - soilRisePosition) * 4, 0),
                        Quaternion.identity);
                    RiseGameObjectTemp[i, j].transform.FindChild("Diamond").renderer.material =
                        (Material)Instantiate(Diamond_M[i - soilRisePosition, j].transform.FindChild("Diamond").renderer.material);
                    RiseGameObjectTemp[i, j].GetComponent<bejeweled_attribute>().isRiseGameObject = true;
                    RiseGameObjectTemp[i, j].GetComponent<bejeweled_attribute>().Speed = MoveSpeed;
                }
            }
        }
    }

    bool RiseSoil()
    {
        //有返回值， 再用一个启动函数去调用返回值否则不行
        int line = lineNum;
        // For each rising row, the top row's tiles move to the bottom row index and are placed
        // just below the board. With soilRisePosition 6, two rows move: the first to y = -32 and
        // the second to y = -36.
        for (int i = soilRisePosition; i < lineNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                // Shifts the column up one index, so the tile from row 0 ends at index 7; any
                // attached effect on it is then removed.
                Cogradient(lineNum - 1, j, false);
                DiamondEffectCtrl dec = Diamond_M[lineNum - 1, j].GetComponentInChildren<DiamondEffectCtrl>();
                if (dec) {
                   dec.KillMe();
                }
                Diamond_M[lineNum - 1, j].transform.position = new Vector3(j * 4, -line * 4, 0);
            }
            line++;

        }
        // Always returns true; Effect stores the result in SlowForRise.
        return true;
    }
    //下沉应该是true 上移如果是true回上移一行，如果是false会变成下沉
    void Cogradient(int y, int x, bool fall)
    {
        // With fall true, the tile at row y moves to row 0 and rows 0 to y-1 shift down. For y =
        // 3, the objects in rows 0,1,2,3 end in rows 1,2,3,0. With fall false, the tile at row 0
        // moves to row y and the rows in between shift up.
        if (fall)
        {
            GameObject temp = Diamond_M[y, x];
            for (int i = y; i > 0; i--) Diamond_M[i, x] = Diamond_M[i - 1, x];
            Diamond_M[0, x] = temp;
        }
        else
        {
            GameObject temp = Diamond_M[0, x];
            for (int i = 0; i < y; i++) Diamond_M[i, x] = Diamond_M[i + 1, x];
            Diamond_M[y, x] = temp;
        }
    }

    GameObject FindObject(Vector3 Position)
    {
        // Returns the first tile within 1 unit of the position, or null if none is that close.
        for (int i = 0; i < lineNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                Vector3 temp = Diamond_M[i, j].transform.position - Position;
                if (Vector3.Distance(temp, Vector3.zero) < 1.0f)
                    return Diamond_M[i, j];
            }
        }
        return null;
    }

    void OutArray()
    {
        // Prints m row by row in hexadecimal, one line per row.
        for (int i = 0; i < lineNum; i++)
        {
            string temp = string.Empty;
            for (int j = 0; j < columnNum; j++)
            {
                temp += ("  " + m[i, j].ToString("x"));
            }
            print(temp);
        }

    }

    //touch & stop game

    void TouchPlay()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Presses outside x -2..30 or y 2..-30 (the board plus half a cell on each side) are
            // ignored, and haveTouchStart stays false.
            StartPos = camera.ScreenToWorldPoint(Input.mousePosition);
            if (StartPos.x < -2f || StartPos.x > 30f ||
                StartPos.y > 2f || StartPos.y < -30f)
                return;

            if (MouseGameObject)
            {
                if (ButtonCtrl.SoundState)
                    MouseGameObject.GetComponent<AudioSource>().Play();
                else
                    MouseGameObject.GetComponent<AudioSource>().Stop();
                firstTime = secondTime;
            }
            // The +2 offset turns a centre-based position into a cell index. For x = 5.3: (int)5.3
            // + 2 = 7, and 7/4 = 1, so column 1. For y = -9: 9 + 2 = 11, and 11/4 = 2, so row 2.
            int column = (int)StartPos.x + 2;
            int line = (int)-StartPos.y + 2;
            Diamond_core.AcceptPosition(Mathf.Abs(line) / 4, Mathf.Abs(column) / 4);

            haveTouchStart = true;
        }

        if (haveTouchStart && Input.GetMouseButtonUp(0))
        {
            EndPos = camera.ScreenToWorldPoint(Input.mousePosition);
            // A release at exactly the press point sends nothing and leaves haveTouchStart set.
            if (StartPos == EndPos)
            {
                return;
            }
            int column = (int)EndPos.x + 2;
            int line = (int)-EndPos.y + 2;
            float x = EndPos.x - StartPos.x;
            float y = EndPos.y - StartPos.y;
            // A drag longer than one cell picks the next cell from the start rather than the cell
            // under the release. From (5.3, -9) to (11, -10): x = 5.7, so column = (5+4+2)/4 = 2.
            if (x > 4)
            {
                column = (int)StartPos.x + 4 + 2;
            }
            else if (-x > 4)
            {
                column = (int)StartPos.x - 4 + 2;
            }
            if (y > 4)
            {
                line = (int)-StartPos.y - 4 + 2;
            }
            else if (-y > 4)
            {
                line = (int)-StartPos.y + 4 + 2;
            }

            // Only the axis with the larger drag is kept and the other is reset to the start cell.
            // In the example above the row stays 2, so cells (2,1) then (2,2) are sent to the
            // core.
            if (Mathf.Abs(x) >= Mathf.Abs(y))
            {
                line = (int)-StartPos.y + 2;
            }
            else
            {
                column = (int)StartPos.x + 2;
            }
            Diamond_core.AcceptPosition(Mathf.Abs(line) / 4, Mathf.Abs(column) / 4);
            haveTouchStart = false;
        }

    }

    //Init GameScene
    void InitDiamond()
    {
        // Each of the 64 tiles gets a distinct bit, from 1UL << 0 up to 1UL << 63, which fits in a
        // ulong.
        int indexTemp = 0;
        for (int i = 0; i < lineNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                //Destory the diamond
                if (Diamond_M[i, j])
                    DestroyObject(Diamond_M[i, j]);
                //Init the iamond again
                Diamond_M[i, j] = (GameObject)Instantiate(DiamondAndSoilPrefab, new Vector3(j * 4, -i * 4, 0), quaternion);
                SetDiamond(i, j);
                Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().InitSoil1();

                //Set parent and data
                Diamond_M[i, j].transform.parent = transform;
                Diamond_M[i, j].GetComponent<bejeweled_attribute>().Number = 1UL << indexTemp;
                indexTemp++;
            }
        }
    }

    void InitDust()
    {
        DustGameObject = new GameObject[lineNum, columnNum];
        for (int i = 0; i < lineNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                // Dust sits at z = 0.5, behind the tiles at z = 0.
                DustGameObject[i, j] = (GameObject)Instantiate(DustPrefab, new Vector3(j * 4, -i * 4, .5f), quaternion);
                DustGameObject[i, j].transform.parent = transform;
                DustCtrl dc = DustGameObject[i, j].GetComponent<DustCtrl>();
                dc.levelIndex = GlobalLevel;
                dc.SetTexture(bossArray[i, j] & DiamondCore.GETDUSTSHAPE);
            }
        }
    }

    //放置在中间的蜡烛
    void InitRelic()
    {
        int X1 = 0, X2 = 0, Y1 = 0, Y2 = 0;
        int PositionX, PositionY;
        bool haveFirst = false;
        // The relic's area runs from the first WITHRELIC cell to the last one in row-major scan
        // order. Cells at rows 2-3 and columns 3-4 give X1 = 3, Y1 = 2, X2 = 4, Y2 = 3.
        for (int i = 0; i < lineNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                if ((bossArray[i, j] & DiamondCore.WITHRELIC) == DiamondCore.WITHRELIC)
                {
                    if (!haveFirst)
                    {
                        X1 = j;
                        Y1 = i;
                        haveFirst = true;
                    }
                    X2 = j;
                    Y2 = i;
                }
            }
        }
        // Integer halves put that example at cell (3, 2), world (12, -8), with size 2x2. With no
        // relic cells, everything stays 0, giving cell (0, 0) and size 1x1.
        PositionX = (X1 + X2) / 2;
        PositionY = (Y1 + Y2) / 2;
        RelicGameObject = (GameObject)Instantiate(RelicPrefab, new Vector3(PositionX * 4, -PositionY * 4, 1f), quaternion);
        RelicGameObject.transform.parent = transform;
        RelicCtrl r = RelicGameObject.GetComponent<RelicCtrl>();
        r.levelIndex = GlobalLevel;
        r.SetTexture(GlobalLevel, X2 - X1 + 1, Y2 - Y1 + 1);
    }

    void SetDiamond(int i, int j)
    {
        DiamondAndSoilCtrl dc = Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>();
        dc.levelIndex = GlobalLevel;
        // The tile's level has to be set before SetTexture is called with its shape.
        dc.SetTexture(m[i, j] & DiamondCore.GETSHAPE);
    }

    void CheckForClear()
    {
        // A clear-all request from the core starts the sweep at row counter 0, with a fall speed
        // of 0.16; the core's flag is reset right away.
        if (Diamond_core.GetIsSuperEnergyClearAll())
        {
            clearFlag = true;
            clearSoilFlag = true;
            clearLine = 0;
            MoveSpeed = 0.16f;
            Diamond_core.SetIsSuperEnergyClearAllFalse();
        }
        if (clearFlag)
        {
            // One burst per frame from the bottom up: clearLine 1 draws at y = -28 (row 7), and
            // clearLine 8 draws at y = 0 (row 0).
            if (clearLine < lineNum)
            {
                clearLine++;
                Instantiate(ShapedstonesExplodePrefab[4], new Vector3(0, -(lineNum - clearLine) * 4, 0), quaternion);
            }
            // After the eighth row, every tile is reset and burst once, and the counter is parked
            // at 9.
            if (clearLine == lineNum)
            {
                for (int i = 0; i < lineNum; i++)
                {
                    for (int j = 0; j < columnNum; j++)
                    {
                        Diamond_M[i, j].GetComponent<DiamondAndSoilCtrl>().SetAll(0);
                        Instantiate(CrossgemExplodePrefab[3], new Vector3(j * 4, -i * 4, 0), Quaternion.identity);
                    }
                }
                clearLine = 9;
            }
        }
    }

    void CheckForReLoad()
    {
        if (Diamond_core.GetShuffle()) {
            SetSound("Sound16");
            reLoadFlag = true;
        }
        //交换
        if (reLoadFlag)
        {
            // Runs ReLoadAllDiamond for 18 frames, then rebuilds all tiles from the core's new
            // array.
            if (rotateCount < moveTime + 8)
            {
                ReLoadAllDiamond();
            }
            else
            {
                UpdateDiamondArray();
                InitDiamond();
                rotateCount = 0;
                reLoadFlag = false;
            }
        }
    }

    void ReLoadAllDiamond()
    {
        rotateCount++;
        for (int i = 0; i < lineNum; i++)
        {
            for (int j = 0; j < columnNum; j++)
            {
                // Only shapes below 9 move. Even rows slide left one cell per frame and odd rows
                // slide right. A tile that runs off the edge flips 180/moveTime = 18 degrees per
                // frame about a vertical axis at x = 14, then comes back in from the far side.
                if ((m[i, j] & DiamondCore.GETSHAPE) < BaseLevel)
                {
                    if (i % 2 == 0)
                    {
                        if (j - rotateCount < 0)
                        {
                            // For an even row with j = 0, frames 1 to 10 rotate it, 180 degrees in
                            // total. At frame 11 its target is (8+10+0-11)*4 = 28, which is column
                            // 7.
                            if (j < rotateCount - moveTime)
                            {
                                Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(
                                    new Vector3((lineNum + moveTime + j - rotateCount) * 4, -i * 4, 0));
                                Diamond_M[i, j].transform.rotation = quaternion;
                            }
                            else
                            {
                                Diamond_M[i, j].transform.RotateAround(new Vector3(14f, -j * 4, 0), Vector3.up, 180f / moveTime);
                            }
                        }
                        else
                        {
                            Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(new Vector3((j - rotateCount) * 4, -i * 4, 0));
                        }
                    }
                    else
                    {
                        if (j + rotateCount >= lineNum)
                        {
                            // The mirror case for odd rows: the tile re-enters at (j + rotateCount
                            // - 18)*4 after its flip is done.
                            if (j >= lineNum - (rotateCount - moveTime))
                            {
                                Diamond_M[i, j].transform.rotation = quaternion;
                                Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(
                                    new Vector3((-(lineNum + moveTime) + j + rotateCount) * 4, -i * 4, 0));
                            }
                            else
                            {
                                Diamond_M[i, j].transform.RotateAround(new Vector3(14f, -j * 4, 0), Vector3.up, -180f / moveTime);
                            }
                        }
                        else
                        {
                            Diamond_M[i, j].GetComponent<bejeweled_attribute>().AddTarget(new Vector3((j + rotateCount) * 4, -i * 4, 0));
                        }
                    }
                }
            }
        }
    }

    void Back()
    {
        // Slides GameUI out to x = 80 and MenuGB to x = -80, keeping their heights, then pauses
        // the game.
        MenuSystem.transform.FindChild("GameUI").GetComponent<AnimationControl>().AddTarget(
            new Vector3(80, MenuSystem.transform.FindChild("GameUI").
            GetComponent<AnimationControl>().transform.localPosition.y, 0));
        MenuSystem.transform.FindChild("MenuGB").GetComponent<AnimationControl>().AddTarget(
            new Vector3(-80, MenuSystem.transform.FindChild("MenuGB").
            GetComponent<AnimationControl>().transform.localPosition.y, 0));
        pausegame = true;
    }

    void StartRelicAnimation()
    {
        // Guarded so the relic animation starts only once. The game is completed when
        // RelicAnimationFinish is later seen by ShowSystemInfo.
        if (!RelicAnimationPlaying)
        {
            RelicGameObject.GetComponent<RelicCtrl>().PlayAnimation();
            RelicGameObject.transform.position = new Vector3(14, -14, -2);
            RelicAnimationPlaying = true;
            print("RelicAnimationPlaying");
        }
    }

    void AdditionLevel()
    {
        // Levels are stored as level*10 + chip. Level 2 chip 8 moves to level 3 chip 1, giving 31,
        // which replaces MaxLevel only if larger (default 11).
        int level = PlayerPrefs.GetInt("Level", 1);
        int chip = PlayerPrefs.GetInt("chip", 1);
        chip++;
        if (chip > 8)
        {
            level++;
            chip = 1;
        }

        level = level * 10 + chip;
        int maxLevel = PlayerPrefs.GetInt("MaxLevel", 11);
        PlayerPrefs.SetInt("MaxLevel", (level > maxLevel ? level : maxLevel));
        PlayerPrefs.Save();
    }

    void ChallengeModeRecord() {
        if (PlayerPrefs.GetInt("ChallengeMode", 0) > 0) {
            int depth = Diamond_core.GetDepth();
            int time = (int)Diamond_core.GetTimeChallenge();
            int comboHits = Diamond_core.GetComboHits();
            int useNum = Diamond_core.GetUseToolNum();

            // The time and combo are saved only with a new depth record, and tool uses are added
            // to the total only then.
            if (depth > PlayerPrefs.GetInt("ChellengeDepth", 0)) {
                PlayerPrefs.SetInt("ChellengeDepth", depth);
                PlayerPrefs.SetInt("ChellengeTime", time);
                PlayerPrefs.SetInt("ChellengeCombo", comboHits);
                PlayerPrefs.SetInt("Tooluser", PlayerPrefs.GetInt("Tooluser") + useNum);
            }
        }
    }

    void CreateReward()
    {
        // Shows the reward panel, whose button calls Reward_OK; with nothing to claim, it goes
        // straight to Back.
        if (isReward())
        {
            GameObject rewardGO = (GameObject)Instantiate(RewardPrefab);
            rewardGO.transform.position = new Vector3(-50, -50, -5);
            rewardGO.GetComponent<ObjectMove>().AddTarget(new Vector3(12, -12, -5));
            rewardGO.GetComponentInChildren<UIButton>().scriptWithMethodToInvoke = this;
            rewardGO.GetComponentInChildren<UIButton>().methodToInvoke = "Reward_OK";
            rewardGO.name = "Rewards";
        }
        else
        {
            Back();
        }
    }

    //rewards 动画结束的时候通过back等调用
    public void AnimationFinish()
    {
        // Challenge mode returns to the GUI_1 scene; every other mode returns to level selection.
        if (PlayerPrefs.GetInt("ChallengeMode", 0) > 0)
        {
            Application.LoadLevel("GUI_1");
        }
        else
        {
            Application.LoadLevel("levelSelect");
        }

    }

    public void Reward_OK()
    {
        Destroy(GameObject.Find("Rewards"));
        Back();
    }

    void GameOver()
    {
        GameObject tempGA = (GameObject)Instantiate(GameOverPrefab);
        tempGA.GetComponent<ObjectMove>().AddTarget(new Vector3(11, -7, -2));
    }

    void ButtonManage()
    {
        // A count of zero or less disables the button and sets it to state 2.
        int shuffleNum = Diamond_core.GetShuffleNum();
        if (shuffleNum <= 0)
        {
            ShuffleButton.GetComponent<UIButton>().controlIsEnabled = false;
            ShuffleButton.GetComponent<UIButton>().SetState(2);
        }
        else
        {
            ShuffleButton.GetComponent<UIButton>().controlIsEnabled = true;
        }
        int cleanGemNum = Diamond_core.GetClearSingleMove();
        if (cleanGemNum <= 0)
        {
            CleanGemButton.GetComponent<UIButton>().controlIsEnabled = false;
            CleanGemButton.GetComponent<UIButton>().SetState(2);
        }
        else
        {
            CleanGemButton.GetComponent<UIButton>().controlIsEnabled = true;
        }
    }

    void Interlude(int isSuccess)
    {
        // Stores the stage figures for the next dialog. The success dialog is chosen by the
        // Language index, and the buttons are disabled.
        PlayerPrefs.SetInt("ComboHits", Diamond_core.GetComboHits());
        PlayerPrefs.SetInt("Add90TimeNum", Diamond_core.GetAdd90TimeNum());
        PlayerPrefs.SetInt("AddCoin", Diamond_core.GetAddCoin());
        PlayerPrefs.SetInt("GameGrade", Diamond_core.GetGameGrade());
        PlayerPrefs.SetInt("StageBouns", isSuccess);
        int[] tempArray = Diamond_core.useToolNumArray;
        for (int i = 0; i < DiamondCore.TOOLNUM; i++)
        {
            PlayerPrefs.SetInt("EquipUser" + i, tempArray[i]);
        }
        if (isSuccess == 1)
        {
            Instantiate(SuccessDialog[PlayerPrefs.GetInt("Language")]);
        }
        else
        {
            Instantiate(StageDialog);
        }
        BroadcastMessage("DisableButton");
    }

    void SetSound(string str)
    {
        // Plays the named child of the Sound object when sound is on, and stops it when sound is
        // off.
        if (ButtonCtrl.SoundState)
        {
            GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Play();
        }
        else
        {
            GameObject.Find("Sound").transform.FindChild(str).GetComponent<AudioSource>().Stop();
        }
    }

    void ShowSystemInfo()
    {
        // Once GameState is set, nothing here runs again, so the end-of-stage steps happen once.
        if (GameState || pausegame)
            return;
        //胜利
        if (RelicAnimationFinish)
        {
            AdditionLevel();
            Interlude(1);
            GameState = true;
            RelicAnimationPlaying = false;
            RelicAnimationFinish = false;
            return;
        }
        else if (!RelicAnimationPlaying)
        {
            // State 0 updates the timer, face and buttons. State 2 saves and takes the
            // Interlude(0) path. State 1 saves, then either starts the relic animation on the boss
            // chip or completes the stage at once.
            switch (Diamond_core.GetGameState())
            {
                case 0:
                    ShowTime();
                    ShowExpression();
                    ButtonManage();
                    break;
                case 2:
                    SaveData();
                    SetSound("Sound18");
                    ShowExpression();
                    GameState = true;
                    Interlude(0);
                    ChallengeModeRecord();
                    DestroyBackgroundMusic();
                    break;
                case 1:
                    SaveData();
                    if (this.Chip == BossChip)
                    {
                        SetSound("Sound17");
                        StartRelicAnimation();
                    }
                    else
                    {
                        GameState = true;
                        SetSound("Sound17");
                        AdditionLevel();
                        Interlude(1);
                    }
                    DestroyBackgroundMusic();
                    break;
                default:
                    break;
            }
        }

        if (isChallengeMode)
        {
            PlayerPrefs.SetInt("GameScore", Diamond_core.GetMarkChallenge());
        }
        // Coin and depth are written to PlayerPrefs only when they change.
        if (Coin != Diamond_core.GetTotalCoinMark())
        {
            Coin = Diamond_core.GetTotalCoinMark();
            PlayerPrefs.SetInt("Coin", Diamond_core.GetTotalCoinMark());
        }
        if (Depth != Diamond_core.GetDepth())
        {
            Depth = Diamond_core.GetDepth();
            PlayerPrefs.SetInt("GameDepth", Diamond_core.GetDepth());
        }
    }

    void DestroyBackgroundMusic()
    {
        // Finds the music by its clone name, so it relies on the background prefabs' names.
        if (PlayerPrefs.GetInt("chip", 1) == BossChip) {
            Destroy(GameObject.Find("BossBackground(Clone)"));
        } else {
           Destroy(GameObject.Find("NormalBackground(Clone)"));
        }
    }

    void SaveData()
    {
        // Keeps the best depth, score and combo, adds this stage's tool uses to the running total,
        // and copies the reward counters.
        PlayerPrefs.SetInt("BastDepth", Mathf.Max(Diamond_core.GetDepth(), PlayerPrefs.GetInt("BastDepth")));
        PlayerPrefs.SetInt("BastRecord", Mathf.Max(Diamond_core.GetMarkChallenge(), PlayerPrefs.GetInt("BastRecord")));
        PlayerPrefs.SetInt("MaxCombo", Mathf.Max(Diamond_core.GetComboHits(), PlayerPrefs.GetInt("MaxCombo")));
        PlayerPrefs.SetInt("ItemUse", Diamond_core.GetUseToolNum() + PlayerPrefs.GetInt("ItemUse"));
        int[] tempArray = Diamond_core.useToolNumArray;
        for (int i = 0; i < tempArray.Length; i++)
        {
            PlayerPrefs.SetInt("EquipUser" + i, tempArray[i]);
        }

        int[] goldenArray = Diamond_core.GetRewardsArray();
        for (int i = 0; i < REWARDSNUM; i++)
        {
            PlayerPrefs.SetInt("Rewards" + i, goldenArray[i]);
        }
    }

    //时间的改变通过Add等函数来实现与动画，并与时间prefab通信
    public void TimeAnimationFinish()
    {
        // Called when the time prefab's animation ends, passing back the status that started it.
        Diamond_core.SetAddTime(TimeState);
    }

    void ShowTime()
    {
        long RemainingTime = Diamond_core.GetGameTime();

        int addstate = Diamond_core.GetAddTimeStatus();
        // Status 1 and status 2 each spawn the time prefab with their own sound. Status 2 also
        // sets index 1. Both ask the prefab to call back on this object.
        switch (addstate)
        {
            case 1:
                TimeState = addstate;
                GameObject tempGA = (GameObject)Instantiate(TimePrefab);
                tempGA.GetComponent<Time3>().ScriptWithMethodToInvoke = this.gameObject;
                SetSound("Sound06");
                break;
            case 2:
                TimeState = addstate;
                GameObject tempGA2 = (GameObject)Instantiate(TimePrefab);
                SetSound("Sound07");
                tempGA2.GetComponent<Time3>().ScriptWithMethodToInvoke = this.gameObject;
                tempGA2.GetComponent<Time3>().SetIndex(1);
                break;
            default:
                break;
        }

        // Negative time is shown as 0. The bars use 120 s as full, so 75 s shows 0.625 and 1:15.
        RemainingTime = (RemainingTime > 0) ? RemainingTime : 0;
        if (Pretime != RemainingTime)
        {
            MenuSystem.GetComponentInChildren<TimebarControl>().SetTimePercent(RemainingTime / 120f);
            MenuSystem.GetComponentInChildren<DigitTimeControl>().SetDigit((int)(RemainingTime / 60), (int)(RemainingTime % 60));
            MenuSystem.GetComponentInChildren<Battery>().SetPercent(RemainingTime / 120f);
            // Warnings fire only in the frame the value changes to exactly 5 or 30. The low-time
            // object is removed once the time goes back above 5.
            if (RemainingTime == hintTime)
            {
                SetSound("Sound19");
                if (!LittleTimeGameObject)
                {
                    LittleTimeGameObject = (GameObject)Instantiate(LittleTimePrefab, new Vector3(0, 0, -2), quaternion);
                    LittleTimeGameObject.transform.parent = transform;
                }
            }
            else if (RemainingTime == 30)
            {
                SetSound("Sound20");
            }
            if (RemainingTime > hintTime && LittleTimeGameObject)
            {
                Destroy(LittleTimeGameObject);
            }
        }
        Pretime = RemainingTime;
    }

    void ShowExpression()
    {
        if (Diamond_core.GetIsChangeWord())
        {
            PlayerPrefs.SetInt("ChangeWord", 1);
            // The face index is (expression - 1)*2, so expression 3 shows frame 4.
            MenuSystem.GetComponentInChildren<Expression>().SetExpression((Diamond_core.GetExpression() - 1) * 2);
            MenuSystem.GetComponentInChildren<TextMesh>().font.material.color = Color.white;
            MenuSystem.GetComponentInChildren<TextMesh>().text = Diamond_core.GetWord();
            PlayerPrefs.SetString("DialogString", Diamond_core.GetWord());
        }
    }
    void Initialize()
    {
        // Each bonus level is the lowest of its reward flags plus one. Flags 2, 1 and 3 give an
        // add-time level of 2.
        int firstJumpTemp = Mathf.Min(PlayerPrefs.GetInt("Rewards_Flag3"), PlayerPrefs.GetInt("Rewards_Flag4")) + 1;
        int addTimeTemp = Mathf.Min(PlayerPrefs.GetInt("Rewards_Flag0"), PlayerPrefs.GetInt("Rewards_Flag1"));
        addTimeTemp = Mathf.Min(addTimeTemp, PlayerPrefs.GetInt("Rewards_Flag2")) + 1;
        GlobalLevel = PlayerPrefs.GetInt("Level", 1);
        this.Chip = PlayerPrefs.GetInt("chip", 1);
        // Challenge mode always plays as level 1 chip 1, and the core gets -1, -1 in place of a
        // level and chip.
        if (PlayerPrefs.GetInt("ChallengeMode") == 1) {
            GlobalLevel = 1;
            this.Chip = 1;
        }

        for (int i = 0; i < REWARDSNUM; i++) {
            rewardsArray[i] = PlayerPrefs.GetInt("Rewards" + i, 0);
        }

        int AddTimeNum = PlayerPrefs.GetInt("AddTime");
        int DoubleCoinNum = PlayerPrefs.GetInt("DoubleCoin");
        // Each stored add-time and double-coin item is used up by one at stage start; the core
        // only learns whether one was available.
        if (AddTimeNum > 0)
        {
            PlayerPrefs.SetInt("AddTime", AddTimeNum - 1);
        }
        if (DoubleCoinNum > 0)
        {
            PlayerPrefs.SetInt("DoubleCoin", DoubleCoinNum - 1);
        }

        if (PlayerPrefs.GetInt("ChallengeMode") > 0)
        {
            Diamond_core = new DiamondCore(AddTimeNum > 0, DoubleCoinNum > 0,
                rewardsArray,
                addTimeTemp,
                firstJumpTemp,
                PlayerPrefs.GetInt("Coin", 0),
                -1, -1);
        }
        else
        {
            Diamond_core = new DiamondCore(AddTimeNum > 0, DoubleCoinNum > 0,
                rewardsArray,
                addTimeTemp,
                firstJumpTemp,
                PlayerPrefs.GetInt("Coin", 0),
                GlobalLevel, this.Chip);
        }

        ButtonCtrl.GetDiamond_core();
        // The debug time bonus is applied once, then reset to 0 in PlayerPrefs.
        Diamond_core.SetGameTimeTest(PlayerPrefs.GetInt("DebugAddTime"));
        PlayerPrefs.SetInt("DebugAddTime", 0);
        Pretime = Diamond_core.GetGameTime();
    }

    bool isReward()
    {
        int[,] Rewards = RewardsSystem.Rewards_Array;

        for (int i = 0; i < REWARDSNUM; i++)
        {
            int temp1 = PlayerPrefs.GetInt("Rewards" + i, 0);
            int temp2 = PlayerPrefs.GetInt("Rewards_Flag" + i, 0);
            // Reward i has four thresholds. A counter that has reached tier t while its claimed
            // flag is below t means an unclaimed reward, so the method returns true. Counters
            // below the first threshold never count.
            if (temp1 >= Rewards[i, 0] && temp1 < Rewards[i, 1])
            {
                if (temp2 < 1)
                    return true;
            }
            else if (temp1 >= Rewards[i, 1] && temp1 < Rewards[i, 2])
            {
                if (temp2 < 2)
                    return true;
            }
            else if (temp1 >= Rewards[i, 2] && temp1 < Rewards[i, 3])
            {
                if (temp2 < 3)
                    return true;

            }
            else if (temp1 >= Rewards[i, 3])
            {
                if (temp2 < 4)
                    return true;
            }
        }
        return false;
    }
}
