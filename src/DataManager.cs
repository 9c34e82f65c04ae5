/*
 * Reads stage layouts for every chapter from text assets in Unity's Resources folder into a
 * GameData object, and saves and loads the player's data as a binary file. loadGameData walks
 * chapters 1 to TOTAL_MISSONS, takes the first line of each asset in a chapter, and splits it on
 * ':' into five fields. parseStr2StageData turns fields 2 to 4 into points, lines and the answer.
 * savePlayerData and getPlayerData both get their file location from setUpFilePath, so both use
 * the same file. The single instance is created lazily by getInstance.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class DataManager
{
    /// <summary>
    /// Number of chapter folders read by loadGameData: chapter1 through chapter11 inclusive.
    /// </summary>
    private const int TOTAL_MISSONS = 11;
    
    //line relative
    private const int LINE_MULTI = 0x1;
    /// <summary>
    /// Feature codes that can follow a line entry, read as code/value pairs: 1 sets repeatCount, 2
    /// sets direction, 3 sets orderNumber.
    /// </summary>
    private const int LINE_DIRECTION = 0x2;
    private const int LINE_WITH_ORDER = 0x3;
    /// <summary>
    /// Values for the direction feature; only LEFT changes anything, by swapping the line's
    /// endpoints.
    /// </summary>
    private const int LEFT = 0x1;
    private const int RIGHT = 0x2;
    //point realtive
    private const int POINT_JUMP = 0x1;
    private const int POINT_SWITCH = 0x2;

    /// <summary>
    /// Created on the first getInstance call and returned by every later call.
    /// </summary>
    private static DataManager instance;

    /// <summary>
    /// Joined with fileNamePrefix to make the single save file name used for both saving and
    /// loading.
    /// </summary>
    private string fileNameSuffix = ".bin";
    private string fileNamePrefix = "playerdata";

    private DataManager()
    {

    }

    public static DataManager getInstance()
    {
        if (instance == null)
        {
            instance = new DataManager();
        }

        return instance;
    }

    /// <summary>
    /// Returns every line of the text file, or an empty list if opening it throws; the folder and
    /// file name are joined with "//".
    /// </summary>
    private List<string> loadFile(string path, string fileName)
    {
        List<string> stgDataList = new List<string>();
        StreamReader sr =  null;
        try
        {
            sr = File.OpenText(path + "//" + fileName);
        }
        catch 
        {
            Debug.LogWarning("file not found!");
            return stgDataList;
        }

        string line;
        while ((line = sr.ReadLine()) != null)
        {
            Debug.Log(line);    
            stgDataList.Add(line);
        }
        sr.Close();
        sr.Dispose();
        return stgDataList;
    }

    /// <summary>
    /// The mission id is the chapter number. stageId counts only the accepted assets in a chapter,
    /// because a skipped asset leaves it unchanged: if chapter 3 has three assets and the second is
    /// malformed, the stages get ids 1 and 2.
    /// </summary>
    public GameDataManager.GameData loadGameData()
    {
        GameDataManager.GameData gameData = new GameDataManager.GameData();
        Dictionary<int, GameDataManager.GameMissionData> gameMissionDataDict = new Dictionary<int, GameDataManager.GameMissionData>();
        for (int i = 1; i <= TOTAL_MISSONS; i++)
        {   
            // Loads every asset under that folder; an empty or missing folder yields a zero-length
            // array, so that chapter adds nothing.
            UnityEngine.Object[] chapterDataList = Resources.LoadAll("Stages/chapter"+i);
            int stageId = 1;
            Debug.Log("Stage count: " + chapterDataList.Length);
            for( int j = 0; j < chapterDataList.Length; j++) {
                // Each asset is cast to TextAsset, so any other asset type in the folder throws
                // InvalidCastException.
                string[] stageData = ((TextAsset)chapterDataList[j]).text.Split('\n');
                if (stageData.Length == 0)
                {
                    return null;
                }
                string[] stgDataDetail = stageData[0].Split(new char[]{':'}, StringSplitOptions.RemoveEmptyEntries);
                
                // Only the first line of the asset is used. It must split into exactly five
                // non-empty ':' fields, since RemoveEmptyEntries drops empty ones, so "a::b:c:d:e"
                // counts as five.
                if (stgDataDetail.Length != 5)
                {
                    continue;
                }
                
                //misson id, stage id and stage initial powers
                int[] stgMissionData =parseStrArr2IntArr(stgDataDetail[0].Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries));

                Debug.Log("Misson: " + i + ", stage: " + stageId);
                // A mission entry is created on the first accepted stage, so a chapter with no
                // valid stage produces no mission at all.
                if (!gameMissionDataDict.ContainsKey(i))
                {
                    GameDataManager.GameMissionData gameMissionData = new GameDataManager.GameMissionData();
                    gameMissionData.SetId(i);
                    gameMissionDataDict.Add(gameMissionData.GetId(), gameMissionData);
                }

                gameMissionDataDict[i].GetGameStagesData().Add(parseStr2StageData(stgDataDetail, stageId));

                stageId++;
            }
        }

        foreach (GameDataManager.GameMissionData gameMissionData in gameMissionDataDict.Values)
        {
            Debug.Log("###" +  gameMissionData.GetId());
            gameData.GetGameMissionsData().Add(gameMissionData);
        }

        return gameData;
    }

    /// <summary>
    /// Builds one stage from the split fields. Field 2 holds comma-separated points, field 3
    /// comma-separated lines, and field 4 the space-separated answer indices. Any non-integer token
    /// makes int.Parse throw.
    /// </summary>
    private GameStageData parseStr2StageData(String[] stageData, int stageId)
    {
        GameStageData gameStageData = new GameStageData();
        //Point data
        gameStageData.ID = stageId;
        List<GameStageData.Point> pointDataList = new List<GameStageData.Point>();
        string[] stgPointData = stageData[2].Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
        for (int j = 0; j < stgPointData.Length; j++)
        {
            //number x, number y, number power_share_number
            GameStageData.Point point = new GameStageData.Point();
            // A point needs at least three space-separated numbers or the indexing throws; x and y
            // pass through DataProcessor's decrypt before they are stored.
            int[] coord = parseStrArr2IntArr(stgPointData[j].Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries));
            point.x = DataProcessor.getInstance().decrypt(coord[0]);
            point.y = DataProcessor.getInstance().decrypt(coord[1]);

            if (coord[2] > 0)
            {
            }    
            
            pointDataList.Add(point);
            
        }
        //Line data
        List<GameStageData.Line> lineDataList = new List<GameStageData.Line>();
        string[] stgLineData = stageData[3].Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
        for (int j = 0; j < stgLineData.Length; j++)
        {
            //number index1, number index2 
            //number multi_test[, number <1> , number <2>]*
            GameStageData.Line lineData = new GameStageData.Line();
            // A line entry has the form "first second count" followed by count code/value pairs.
            int[] lineValues = parseStrArr2IntArr(stgLineData[j].Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries));
            //add point index
            lineData.first = lineValues[0];
            lineData.second = lineValues[1];

            //processor special line feature
            if (lineValues[2] > 0)
            {
                // The loop stops after count pairs or at the end of the array. For "0 1 2 1 3 2
                // 1": code 1 sets repeatCount=3; code 2 with value 1 is LEFT, so first=1 and
                // second=0. A trailing code with no value makes lineValues[k+1] throw.
                for (int  k = 3; k < lineValues[2]*2+3 && k < lineValues.Length; k++)
                {
                    switch (lineValues[k])
                    {
                        case LINE_MULTI:
                            lineData.repeatCount = lineValues[k+1];
                            k++;
                            break;
                        case LINE_DIRECTION:
                            lineData.direction = lineValues[k+1];
                            if (lineData.direction == LEFT)
                            {
                                lineData.first = lineValues[1];
                                lineData.second = lineValues[0];
                            }
                            k++;
                            break;
                        case LINE_WITH_ORDER:
                            lineData.orderNumber = lineValues[k+1];
                            k++;
                            break;
                        // An unknown code advances only one slot, so the token after it is then
                        // read as a code.
                        default:
                            break;
                    }
                }
            }
            lineDataList.Add(lineData);
        }
        // answer
        List<int> answersDataList = new List<int>();
        int[] answerDots = parseStrArr2IntArr(stageData[4].Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries));
        for (int j = 0; j < answerDots.Length; j++)
        {
            answersDataList.Add(answerDots[j]);
        }

        gameStageData.Points = pointDataList;
        gameStageData.Lines = lineDataList;
        gameStageData.Answer = answersDataList;

        return gameStageData;
    }

    /// <summary>
    /// Parses the integer between index 5 and the first ':', so "stage12:x" gives 12. Without a
    /// ':', the length is negative and Substring throws.
    /// </summary>
    private int getStageNum(string data)
    {
        int index1 = data.IndexOf(":", StringComparison.Ordinal);
        int startIndex = 5; 
        return int.Parse(data.Substring(startIndex, index1-startIndex));
    }

    /// <summary>
    /// FileMode.Create overwrites any existing file. A null playerData returns before the file is
    /// touched, and exceptions are logged rather than rethrown.
    /// </summary>
    public void savePlayerData(PlayerDataManager.PlayerData playerData)
    {
        string fileName = fileNamePrefix + fileNameSuffix;
        string path = setUpFilePath(fileName);
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogWarning("set path failed!");
            return;
        }

        if (playerData == null)
        {
            Debug.LogWarning("player data is null!");
            return;
        }

        FileStream fs = null;
        try
        {
            // BinaryFormatter needs PlayerData and everything it references to be marked
            // serializable, otherwise Serialize throws and the catch below logs it.
            BinaryFormatter bf = new BinaryFormatter();
            //write to disk
            fs = File.Open(path, FileMode.Create);
            bf.Serialize(fs, playerData);
            fs.Close();
        }
        catch (Exception e)
        {
            if (fs != null)
            {
                fs.Close();
            }
            Debug.LogError("savePlayerData exception: " + e.Message);
            return;
        }
        
        Debug.Log("save data complete");
    }

    /// <summary>
    /// Returns null when the file is absent, or when opening, deserializing or the cast fails, so
    /// callers must handle null as "no saved data".
    /// </summary>
    public PlayerDataManager.PlayerData getPlayerData()
    {
        string fileName = fileNamePrefix + fileNameSuffix;
        string path = setUpFilePath(fileName);
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            Debug.LogWarning("Get file path failed!");
            return null;
        }

        PlayerDataManager.PlayerData accountInfo = null;
        FileStream fs = null;
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            //read data from path
            fs = File.Open(path, FileMode.Open);
            accountInfo = (PlayerDataManager.PlayerData)bf.Deserialize(fs);
            fs.Close();
        }
        catch (Exception e)
        {
            if (fs != null)
            {
                fs.Close();
            }
            Debug.LogError("getPlayerData exception: " + e.Message);
            return null;
        }
        Debug.Log("get data complete");
        return accountInfo;
    }

    /// <summary>
    /// Android and iOS use persistentDataPath; every other platform uses dataPath. The file name is
    /// appended with '/'.
    /// </summary>
    private string setUpFilePath(string fileName)
    {
        string result;
        //1.set path.(diff platform has diff path)
        if (Application.platform == RuntimePlatform.Android)
        {
            result = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            result = Application.persistentDataPath;
        }
        else
        {
            result = Application.dataPath;
        }
        result = result + "/" + fileName;
        Debug.Log("path result: " + result);
        return result;
    }

    /// <summary>
    /// Converts each token with int.Parse, so a bad token throws FormatException or
    /// OverflowException out to the caller; an empty input gives an empty array.
    /// </summary>
    private int[] parseStrArr2IntArr(string[] strArr)
    {
        int[] intArr = new int[strArr.Length];

        for(int i = 0; i < strArr.Length; i++)
        {
            intArr[i] = int.Parse(strArr[i]);
        }    

        return intArr;
    }
}

/// <summary>
/// Plain field holder with no logic of its own; every field stays at its default zero value until
/// set.
/// </summary>
public class SpecialRuleLineData 
{
    public int headIndex;
    public int tailIndex;
    public SpecialRuleType ruleType;
    public int ruleValue;
    public int currentDrawTimes;
}
