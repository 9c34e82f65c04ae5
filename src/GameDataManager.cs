/*
 * Defines the serializable game content tree, in which missions hold stages, with linear lookups
 * by id. It also holds a static slot for the loaded tree. LoadGameDataFromFile passes the work to
 * DataManager and returns the result without storing it in gameData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameDataManager
{
    [Serializable]
    public class GameData
    {
        List<GameMissionData> gameMissionsData = new List<GameMissionData>();

        public List<GameMissionData> GetGameMissionsData()
        {
            return this.gameMissionsData;
        }

        /// <summary>
        /// Two-step lookup, first the mission by id and then the stage inside it; the result is
        /// null if either is missing. For example, (3, 5) finds mission 3 and then its stage with
        /// ID 5.
        /// </summary>
        public GameStageData FindGameStageData(int missionID, int stageID)
        {
            GameMissionData gameMissionData = this.FindGameMissionData(missionID);

            if (gameMissionData == null)
                return null;
            return gameMissionData.FindGameStageData(stageID);
        }

        /// <summary>
        /// If ids repeat, the first match wins; an empty list gives null.
        /// </summary>
        public GameMissionData FindGameMissionData(int ID)
        {
            foreach (var gameMissionData in this.gameMissionsData)
            {
                if (gameMissionData.GetId() == ID)
                {
                    return gameMissionData;
                }
            }

            return null;
        }
    }

    [Serializable]
    public class GameMissionData
    {
        /// <summary>
        /// Has no initializer, so it stays 0 until SetId is called.
        /// </summary>
        int ID;

        List<GameStageData> gameStagesData = new List<GameStageData>();

        public List<GameStageData> GetGameStagesData()
        {
            return this.gameStagesData;
        }

        public int GetId()
        {
            return this.ID;
        }

        public void SetId(int id)
        {
            this.ID = id;
        }

        public GameStageData FindGameStageData(int ID)
        {
            foreach (var gameStageData in this.gameStagesData)
            {
                if (gameStageData.ID == ID)
                {
                    return gameStageData;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Nothing in this class assigns it; LoadGameDataFromFile only returns the loaded data.
    /// </summary>
    public static GameData gameData;

    public static GameData LoadGameDataFromFile()
    {
        return DataManager.getInstance().loadGameData();
    }

}
