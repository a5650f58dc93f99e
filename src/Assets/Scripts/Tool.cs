/*
 * Holds fixed game tables that the constructor fills: an expression number for each of 27 slots, a
 * 7 by 7 levelDepthArray and a 7 by 4 bossArray, alongside enums of medal and item kinds.
 * ReplaceWord puts a number in place of an XX placeholder. expressionAndWordArray is allocated
 * with 27 default entries and is not filled here.
 */
using UnityEngine;

public class Tool {
	//kinds of medal, in the order of StringTable.RewardName
	public enum RewardsType
	{
		EXPLOSION,
		BESTPLANET,
		SUPERENERGYNUM,
		ACCELERATION,
		PERFECTNUM,
		BETTERPLANET,
		BIGGESTCLEARDIAMONDNUM
	}
	//kinds of item, in the order of StringTable.EquipName
	public enum ToolType
	{
		JUMPCHANGE,
		FULLBOMB,
		MOREDIAMOND,
		ADD30TIME,
		DOUBLECOIN
	}
	/// <summary>
	/// In a new array, expression defaults to 0 and word to null.
	/// </summary>
	public struct ExpressionAndWord
	{
		public int expression;
		 public string word;
	}
	public ExpressionAndWord[] expressionAndWordArray = new ExpressionAndWord[27];
	
	public int[] expressionArray = new int[27];
	
	/// <summary>
	/// Values rise from 20 at [0,0] to 540 at [6,6] and never decrease along a row or from the end
	/// of one row to the start of the next; for example, [1,6] and [2,0] are both 200.
	/// </summary>
	public int[,] levelDepthArray = new int[7,7];
	
	/// <summary>
	/// Seven rows of four columns: column 0 ranges from 33 to 62, column 1 is 120 in every row,
	/// column 2 goes 0,0,1,2,2,3,3 and column 3 goes 3 through 9.
	/// </summary>
	public int[,] bossArray	=	new int[7, 4];
	
	/// <summary>
	/// Each Init method fills its own array, so the three calls can run in any order.
	/// </summary>
	public	Tool()
	{
		InitExpression();	
		InitLevelDepthArray();
		InitBossArray();
	}
	
	void InitBossArray ()
	{
		bossArray[0,0] = 33;
		bossArray[1,0] = 43;
		bossArray[2,0] = 33;
		bossArray[3,0] = 34;
		bossArray[4,0] = 33;
		bossArray[5,0] = 33;
		bossArray[6,0] = 62;
		
		bossArray[0,1] = 120;
		bossArray[1,1] = 120;
		bossArray[2,1] = 120;
		bossArray[3,1] = 120;
		bossArray[4,1] = 120;
		bossArray[5,1] = 120;
		bossArray[6,1] = 120;
		
		bossArray[0,2] = 0;
		bossArray[1,2] = 0;
		bossArray[2,2] = 1; 
		bossArray[3,2] = 2;
		bossArray[4,2] = 2;
		bossArray[5,2] = 3;
		bossArray[6,2] = 3;
		
		bossArray[0,3] = 3;
		bossArray[1,3] = 4;
		bossArray[2,3] = 5;
		bossArray[3,3] = 6;
		bossArray[4,3] = 7;
		bossArray[5,3] = 8;
		bossArray[6,3] = 9;
	}
	
	void InitLevelDepthArray ()
	{
		levelDepthArray[0,0] = 20;
		levelDepthArray[0,1] = 40;
		levelDepthArray[0,2] = 60;
		levelDepthArray[0,3] = 80;
		levelDepthArray[0,4] = 80;
		levelDepthArray[0,5] = 100;
		levelDepthArray[0,6] = 100;
		
		levelDepthArray[1,0] = 120;
		levelDepthArray[1,1] = 120;
		levelDepthArray[1,2] = 140;
		levelDepthArray[1,3] = 140;
		levelDepthArray[1,4] = 180;
		levelDepthArray[1,5] = 180;
		levelDepthArray[1,6] = 200;
		
		levelDepthArray[2,0] = 200;
		levelDepthArray[2,1] = 220;
		levelDepthArray[2,2] = 220;
		levelDepthArray[2,3] = 240;
		levelDepthArray[2,4] = 240;
		levelDepthArray[2,5] = 260;
		levelDepthArray[2,6] = 260;
		
		levelDepthArray[3,0] = 280;
		levelDepthArray[3,1] = 280;
		levelDepthArray[3,2] = 300;
		levelDepthArray[3,3] = 300;
		levelDepthArray[3,4] = 320;
		levelDepthArray[3,5] = 320;
		levelDepthArray[3,6] = 340;
		
		levelDepthArray[4,0] = 340;
		levelDepthArray[4,1] = 360;
		levelDepthArray[4,2] = 360;
		levelDepthArray[4,3] = 380;
		levelDepthArray[4,4] = 380;
		levelDepthArray[4,5] = 400;
		levelDepthArray[4,6] = 400;
		
		levelDepthArray[5,0] = 420;
		levelDepthArray[5,1] = 420;
		levelDepthArray[5,2] = 440;
		levelDepthArray[5,3] = 440;
		levelDepthArray[5,4] = 460;
		levelDepthArray[5,5] = 460;
		levelDepthArray[5,6] = 480;
		
		levelDepthArray[6,0] = 480;
		levelDepthArray[6,1] = 500;
		levelDepthArray[6,2] = 500;
		levelDepthArray[6,3] = 520;
		levelDepthArray[6,4] = 520;
		levelDepthArray[6,5] = 540;
		levelDepthArray[6,6] = 540;
	}
	void InitExpression()
		{
			// Each of the 27 slots gets a value from 1 to 9, and slots 0 to 8 all hold 3.
			expressionArray[0]	= 3;
			expressionArray[1]	= 3;
			expressionArray[2]	= 3;
			expressionArray[3]	= 3;
			expressionArray[4]	= 3;
			expressionArray[5]	= 3;
			expressionArray[6]	= 3;
			expressionArray[7]	= 3;
			expressionArray[8]	= 3;
			expressionArray[9]	= 2;
			expressionArray[10]	= 7;
			expressionArray[11]	= 4;
			expressionArray[12]	= 7;
			expressionArray[13]	= 5;
			expressionArray[14]	= 6;
			expressionArray[15]	= 2;
			expressionArray[16]	= 2;
			expressionArray[17]	= 2;
			expressionArray[18]	= 5;
			expressionArray[19]	= 1;
			expressionArray[20]	= 3;
			expressionArray[21]	= 2;
			expressionArray[22]	= 8;
			expressionArray[23]	= 8;
			expressionArray[24]	= 8;
			expressionArray[25]	= 9;
			expressionArray[26]	= 9;
			
		}
	/// <summary>
	/// Every occurrence is replaced: ReplaceWord("XX of XX", 3) gives "3 of 3".
	/// </summary>
	public string ReplaceWord (string s ,int l)
	{
		return s.Replace("XX", l.ToString());
	}
		
}
