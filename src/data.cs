/*
 * Static game tables with two lookups over the level boundary arrays. Each curPageLenth entry is
 * the gap between consecutive curlevelid starts, for example 23 - 16 = 7, and the last page runs
 * 47 + 6 = 53, reaching MAXLevel.
 */
using UnityEngine;

public class data{

	public static string	APP_ID = "YOUR_APP_ID";
	public static int 	MAXLevel = 53;
	public static int		MAXCinemaCount = 50;

	public static int		LayerId_map1 = 9;
	public static int		LayerId_map2 = 10;
	public static int		LayerId_enemytag1 = 11;
	public static int		LayerId_enemytag2 = 12;
	public static int		layerId_heroTag1 = 13;
	public static int		layerId_heroTag2 = 14;
	public static int		layerId_switchTag1 = 16;
	public static int		layerId_switchTag2 = 17;

	public static int		MAXHP = 10;
	public static int		MAXTORCH = 15;

	/// <summary>
	/// Six rows, matching MAXREWARDLENTH.
	/// </summary>
	public static int[,] rewardData = new int[,]{{60 ,1, 0},//时间  恢复值	钻石值
		{180 ,1, 0},
		{300 ,0, 1},
		{600 ,3, 0},
		{900 ,0, 2},
		{1800,2, 3}};

	public static int[,] iapData = new int[,]{{6,6,0,0},//道具数量： 体力 火把 钻石 ,gold2.0 改成第一代碎片了.. 0 | 1
		{4,0,2,0},
		{5,0,3,0},
		{10,6,3,0},
		{15,8,5,0},
		{20,10,6,0},
		{25,10,8,1},
		{30,15,12,1},
		{1,1,1,0},
		{2,0,0,0},
		{10,0,0,0},
		{3,0,0,0}};
	public static int[] 	m_levelData = new int[]{5,10,15,22,29,35,40,46,52,52};	//每个章节对应的四个关卡所对应的关卡关系式
	public static string[] iapName = new string[]{"体力包","火把","火把","碎片包","记忆包","穿梭包","守夜包","祭坛包","新手包","买章节","全部章节","元 购买游戏全部关卡提示"};	//UI顶部数据

	public static int MAXREWARDLENTH = 6;	//宝箱列表一次显示的数目

	//剧情对话的开始关卡和结束关卡 , 中间数据对应 同一关卡下的对话 
	public static int[] StoryData = new int[]{0, 6, 11, 16, 23,30,35,41,47, 60, 60}; 

	//每一页包含的关卡数量
	public static int[] curPageLenth = new int[]{6, 5, 5, 7, 7, 5, 6, 6, 6};
	//每一个页对应包含的关卡起始数值
	public static int[] curlevelid = new int[]{0,6 ,11 ,16 , 23,30,35,41,47};

	//色块UI数据
	public static string[] sdata = new string[]{"一", "二", "三", "四", "五", "六", "七", "八", "九", "0", "0"};


	/// <summary>
	/// The loop starts at index 1 and stops before the last entry, so boundary 5 never matches;
	/// finishing level 10 returns true while the saved max level is below 15.
	/// </summary>
	public static bool toBuyLevel(int curlevel){

		//当最大关卡解锁完毕后 则不再执行判定
		if(Utils.m_instance.m_saveMaxLevel == MAXLevel){
			return false;
		}
		//根据关卡数量 判断是否下一关是一个新的章节 则作为解锁界面显示
		for(int i = 1; i < m_levelData.Length - 1; i++){
			if(m_levelData[i] == curlevel && Utils.m_instance.m_saveMaxLevel < m_levelData[i+1]){
				return true;
			}
		}
		return false;
	}

	//是否是对话关卡 
	public static int haveStory(int curlevel){


		// Returns the 1-based position of the first match, for example 3 for level 11, or -1; 60
		// appears twice, so it gives 10.
		for(int i = 0; i < StoryData.Length; i++){
			
			if(StoryData[i] == curlevel){
				return i + 1;//因为之前插入过两个对话 如1-1和3-3
			}
		}
		
		return -1;
	}
}
