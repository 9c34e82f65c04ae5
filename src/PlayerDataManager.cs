/*
 * Holds the player's saved progress in one static PlayerData tree: missions, each with its stages,
 * plus coins, sign-in times and settings. InitDefaultPlayerData builds a fresh tree from game
 * mission data, LoadPlayerDataFromFile takes one from DataManager, and UpdatePlayerMissionData
 * later adds missions or stages that appear in game data. Most setters store the static tree
 * through SavePlayerDataToFile at once, so playerData must be assigned before any setter or IsLock
 * runs. StagePass records a stage result, adds coin points and unlocks the next stage or mission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerDataManager
{
    /// <summary>
    /// Shared by every nested class: their setters save this object and both IsLock methods read
    /// its VIP flag, so it must be non-null before those calls.
    /// </summary>
    public static PlayerDataManager.PlayerData playerData; //info que vem do ficheiro

    /// <summary>
    /// Root of the saved tree. Its fields are private and reached only through the Get and Set
    /// methods, most of which save immediately.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        string Name = "NewPlayer";
        int ID;
        bool isVIP;
        int coin;
        int coinPoints;
        int singedTimes;
        long lastSingedTime;
        long nextSingedTime;
        int newUnlockedMissionId;
        List<PlayerMissionData> playerMissionsData = new List<PlayerMissionData>();
        PlayerSettingData playerSettingData = new PlayerSettingData();


        public PlayerData() { }

        public int GetNewUnlockedMissionId()
        {
            return newUnlockedMissionId;
        }

        /// <summary>
        /// Clears the marker that StagePass sets when it newly unlocks a mission, then saves.
        /// </summary>
        public void ResetNewUnlockedMissionId()
        {
            newUnlockedMissionId = 0;
            SavePlayerDataToFile(playerData);
        }

        public long GetNextSingedTime()
        {
            return nextSingedTime;
        }

        /// <summary>
        /// Unlike the neighbouring setters, this one does not save, so the value is stored only by
        /// a later SavePlayerDataToFile call.
        /// </summary>
        public void SetNextSingedTime(long nxtTime)
        {
            nextSingedTime = nxtTime;
        }

        public PlayerSettingData GetPlayerSettingData()
        {
            return playerSettingData;
        }

        public List<PlayerMissionData> GetPlayerMissionsData()
        {
            return playerMissionsData;
        }


        public void SetId(int id) { ID = id; }
        public int GetId() { return ID; }

        public void SetName(string name) { Name = name; }
        public String GetName() { return Name; }

        public bool IsVip() { return isVIP; }
        public void SetVip(bool isvip) { isVIP = isvip; SavePlayerDataToFile(playerData); }

        public void SetCoin(int number) { coin = number; SavePlayerDataToFile(playerData); }
        public int GetCoin() { return coin; }

        public void SetCoinPoints(int number) { coinPoints = number; SavePlayerDataToFile(playerData); }
        public int GetCoinPoints() { return coinPoints; }

        public void SetSignedTimes(int times) { singedTimes = times; SavePlayerDataToFile(playerData); }
        public int GetSignedTimes() { return singedTimes; }

        public void SetLastSingedTime(long time) { lastSingedTime = time; SavePlayerDataToFile(playerData); }
        public long GetLastSingedTime() { return lastSingedTime; }

        /// <summary>
        /// Two linear lookups, first the mission and then the stage within it; returns null if
        /// either id is absent.
        /// </summary>
        public PlayerStageData FindPlayerStageData(int missionID, int stageID)
        {
            PlayerMissionData missionData = this.FindPlayerMissionData(missionID);
            if (missionData == null)
            {
                return null; // mission id is invalid;
            }
            return missionData.FindStageDataById(stageID);
        }

        /// <summary>
        /// Linear scan that returns the first mission with a matching id, so entries with a
        /// duplicate id are never found. Returns null when nothing matches.
        /// </summary>
        public PlayerMissionData FindPlayerMissionData(int ID)
        {
            foreach (PlayerMissionData missionData in playerMissionsData)
            {
                if (missionData.GetId() == ID)
                {
                    return missionData;
                }
            }
            return null; // mission id is invalid;
        }

        public bool UpdatePlayerDataFromFile(String path)
        {
            return false;
        }

        /// <summary>
        /// Merges game mission data into saved progress without changing existing entries. Missions
        /// or stages missing from the player's data are added with default values, locked and with
        /// no stars, and the result is true if anything was added. With a null or empty player
        /// mission list it does nothing and returns false. When only stages are added, no save
        /// happens here.
        /// </summary>
        public bool UpdatePlayerMissionData(List<GameDataManager.GameMissionData> gameMissions)
        {
            Boolean bReturn = false;
            if (playerMissionsData != null && playerMissionsData.Count > 0) {
            
                foreach(GameDataManager.GameMissionData missionData in gameMissions)
                {
                    PlayerMissionData playerMissionData = this.FindPlayerMissionData(missionData.GetId());
                    if (playerMissionData == null)
                    {
                        bReturn = true;
                        // New mission: copy its id and add one stage entry per game stage; both
                        // start locked through their field initializers.
                        playerMissionData = new PlayerMissionData();
                        playerMissionData.SetId(missionData.GetId());
                        foreach(GameStageData stageData in missionData.GetGameStagesData())
                        {
                            PlayerStageData playerStageData = new PlayerStageData();
                            playerStageData.SetId(stageData.ID);
                            playerMissionData.GetPlayerStagesData().Add(playerStageData);
                        }
                        playerMissionsData.Add(playerMissionData);
                    }
                    else
                    {
                        foreach (GameStageData stageData in missionData.GetGameStagesData())
                        {
                            PlayerStageData playerStageData = playerMissionData.FindStageDataById(stageData.ID);
                            if (playerStageData == null)
                            {
                                bReturn = true;
                                playerStageData = new PlayerStageData();
                                playerStageData.SetId(stageData.ID);
                                playerMissionData.GetPlayerStagesData().Add(playerStageData);
                            }
                        }
                    }
                    
                }

            
            
            }
            return bReturn;
        }

        /// <summary>
        /// Records a stage result. The stored star level only rises, and the rise is added to coin
        /// points; then the mission's star total is recomputed. The following stage is unlocked
        /// when it is in the same mission. Moving into the next mission also needs the current
        /// mission's total stars to be at least its stage count. Both ids must exist in the saved
        /// data.
        /// </summary>
        public void StagePass(int missionId, int stageId, int stars)
        {
            PlayerStageData playerStageData = FindPlayerStageData(missionId, stageId);
            // The int is cast to the star enum. For example, a stored level with value 1 and a new
            // value 3 adds 2 coin points, and a replay with a lower value adds 0.
            int coinPoints = playerStageData.SetStarsLevel((TableStage.StarsNumber)stars);
            SetCoinPoints(GetCoinPoints() + coinPoints);
            PlayerMissionData playerMissionData = this.FindPlayerMissionData(missionId);
            playerMissionData.UPdate();

            StageIdData stageIdData = this.GetNextStage(missionId, stageId);
            if(stageIdData.missionId == missionId && stageIdData.stageId != -1 )
            {
                playerStageData = FindPlayerStageData(stageIdData.missionId, stageIdData.stageId);
                playerStageData.SetLock(false);
            }else if (stageIdData.missionId == (missionId + 1) && stageIdData.stageId != -1)
            {
                // Star gate: a mission with 10 stages needs at least 10 stars summed over its
                // stages before the next mission and its first stage open.
                if (playerMissionData.GetStars() >= playerMissionData.GetPlayerStagesData().Count)
                {
                    playerMissionData = FindPlayerMissionData(stageIdData.missionId);
                    // IsLock is always false for a VIP player, so for them this branch is skipped:
                    // the marker and the dialog flag are not set.
                    if (playerMissionData.IsLock())
                    {
                        playerMissionData.SetLock(false);
                        // TableMission reads this marker and skips its select scaling on the
                        // button for this mission.
                        newUnlockedMissionId = playerMissionData.GetId();
                        MissionsTable.shownUnlockDialog = true;
                    }

                    playerStageData = FindPlayerStageData(stageIdData.missionId, stageIdData.stageId);
                    playerStageData.SetLock(false);
                }
            }

            // PlayerStageData.SetLock does not save, so this final save is what stores the stage
            // unlocks.
            SavePlayerDataToFile(playerData);
        }

        /// <summary>
        /// Tries stage currStageId+1 in the same mission, then stage 1 of mission currMissionId+1,
        /// which relies on consecutive ids. For example, mission 2 stage 5 of 5 gives mission 3
        /// stage 1. When neither exists, it returns mission and stage -1 with isLocked true.
        /// isLocked comes from IsLock, so it is false for VIP players.
        /// </summary>
        public StageIdData GetNextStage(int currMissionId, int currStageId)
        {            
            int missionId = currMissionId;
            int stageId = currStageId + 1;
            StageIdData stageIdData = new StageIdData();
            stageIdData.stageId = -1;
            stageIdData.missionId = -1;
            stageIdData.isLocked = true;

            PlayerStageData playerStageData = FindPlayerStageData(missionId, stageId);
            if(playerStageData != null)
            {
                stageIdData.missionId = missionId;
                stageIdData.stageId = stageId;
                stageIdData.isLocked = playerStageData.IsLock();
                return stageIdData;
            }
            missionId++;
            PlayerMissionData playerMissionData = FindPlayerMissionData(missionId);
            if(playerMissionData != null)
            {
                stageId = 1;
                playerStageData = FindPlayerStageData(missionId, stageId);
                if(playerStageData != null)
                {
                    stageIdData.missionId = missionId;
                    stageIdData.stageId = stageId;
                    stageIdData.isLocked = playerStageData.IsLock();
                    return stageIdData;
                }
            }

            return stageIdData;
        }

    }

    /// <summary>
    /// Progress for one mission. stars holds the sum that UPdate computes from the stages, not an
    /// independent count.
    /// </summary>
    [Serializable]
    public class PlayerMissionData
    {
        int ID;
        int stars;
        int unlockThreshold;
        bool isLocked = true;
        List<PlayerStageData> stagesData = new List<PlayerStageData>();

        public PlayerMissionData() { }
        public List<PlayerStageData> GetPlayerStagesData()
        {
            return stagesData;
        }


        public void SetId(int id) { ID = id; SavePlayerDataToFile(playerData); }
        public int GetId() { return ID; }

        public void SetUnlockThreshold(int number) { unlockThreshold = number; SavePlayerDataToFile(playerData); }
        public int GetUnlockThreshold() { return unlockThreshold; }


        public PlayerStageData FindStageDataById(int ID)
        {
            foreach (PlayerStageData stageData in stagesData)
            {
                if(stageData.GetId() == ID)
                {
                    return stageData;
                }
            }
            return null;
        }

        public void SetLock(bool isLock) { isLocked = isLock; SavePlayerDataToFile(playerData); }
        /// <summary>
        /// Effective lock: a VIP player sees every mission unlocked, whatever the stored flag says.
        /// </summary>
        public Boolean IsLock() { return isLocked && !PlayerDataManager.playerData.IsVip(); }

        public void SetStars(int number) { stars = number; SavePlayerDataToFile(playerData); }
        public int GetStars() { return stars; }

        /// <summary>
        /// Recomputes stars as the sum of each stage's enum value, then saves. For example, stages
        /// at values 3, 2 and 0 give 5.
        /// </summary>
        public void UPdate()
        {
            int newStars = 0;
            foreach(PlayerStageData stageData in stagesData)
            {
                newStars += (int)stageData.GetStarsLevel();
            }
            stars = newStars;
            SavePlayerDataToFile(playerData);
        }
    }

    /// <summary>
    /// Progress for one stage. Unlike the mission setters, SetId and SetLock here do not save, so
    /// callers must save afterwards.
    /// </summary>
    [Serializable]
    public class PlayerStageData
    {
        int ID;
        /// <summary>
        /// Starts at the enum's zero value, so the first pass of a stage earns coin points equal to
        /// its full star value.
        /// </summary>
        TableStage.StarsNumber starsLevel;
        bool isLocked = true;

        public PlayerStageData() { }

        public TableStage.StarsNumber GetStarsLevel()
        {
            return starsLevel;
        }

        public int SetStarsLevel(TableStage.StarsNumber level)
        {
            int coinPoints = 0;

            if (level > starsLevel) //keep the max level and substiture old pass to current pass calculating the diference of coin points
            {
                coinPoints = (int)level - (int)starsLevel;
                starsLevel = level;
                return coinPoints;
            }
            else // if currlevle is lower, keeps the max and does not add more coin points
            {
                return coinPoints; 
            }
        }

        public void SetId(int id) { ID = id; }
        public int GetId() { return ID; }

        public void SetLock(bool isLock) { isLocked = isLock; }
        /// <summary>
        /// As with missions, VIP status overrides the stored lock flag.
        /// </summary>
        public Boolean IsLock() { return isLocked && !PlayerDataManager.playerData.IsVip(); }
    }

    /// <summary>
    /// Audio and display preferences with defaults set in the field initializers; each setter saves
    /// the whole player tree.
    /// </summary>
    [Serializable]
    public class PlayerSettingData {

        bool isSilence;
        int bgmVolume = 50;
        int effectVolume = 80;
        int colorBlind;
        int leftHand;
        bool notify;
        int themes;

        public PlayerSettingData() { }

        public void SetSilence(bool value) {
            isSilence = value; SavePlayerDataToFile(playerData);
        }

        public bool IsSlience()
        {
            return isSilence;
        }

        public int GetBgmVolume()
        {
            return bgmVolume;
        }

        public void SetBgmVolume(int volume)
        {
            bgmVolume = volume; SavePlayerDataToFile(playerData);
        }

        public int GetEffectVolume()
        {
            return effectVolume;
        }

        public void SetEffectVolume(int volume)
        {
            effectVolume = volume; SavePlayerDataToFile(playerData);
        }

        public int GetColorBlind() { return colorBlind; }
        public void SetColorBlind(int type) { colorBlind = type;  SavePlayerDataToFile(playerData); }

        public int GetLeftHand() { return leftHand; }
        public void SetLeftHand(int type) { leftHand = type;  SavePlayerDataToFile(playerData); }

        public Boolean GetNotify() { return notify; }
        public void SetNotify(Boolean type) { notify = type;  SavePlayerDataToFile(playerData); }

        public int GetThemes() { return themes; }
        public void SetThemes(int type) { themes = type; SavePlayerDataToFile(playerData); }





    }

    /// <summary>
    /// When DataManager returns null, playerData stays null and only a log line is written. Setters
    /// and IsLock then cannot be used until playerData is assigned another way, such as by
    /// InitDefaultPlayerData.
    /// </summary>
    public static void LoadPlayerDataFromFile()
    {
        playerData = DataManager.getInstance().getPlayerData();
        if (playerData == null)
        {
            Debug.Log(" NO Player Data!!");
            return;
        }
        Debug.Log("Id: " + playerData.GetId() + ",\r\nName: " + playerData.GetName());
    }

    /// <summary>
    /// Replaces playerData with a fresh tree that has one entry per game mission and stage. Every
    /// entry is locked except mission id 1 and its stage id 1. Because PlayerMissionData setters
    /// save, saves are triggered while the tree is still being filled.
    /// </summary>
    public static void InitDefaultPlayerData(List<GameDataManager.GameMissionData> gameMissions)
    {
        
        playerData = new PlayerData();

        foreach (GameDataManager.GameMissionData missionData in gameMissions)
        {
            PlayerMissionData playerMissionData = new PlayerMissionData();
            playerMissionData.SetId(missionData.GetId());
            if(missionData.GetId() == 1)
            {
                playerMissionData.SetLock(false);
            }
            foreach (GameStageData stageData in missionData.GetGameStagesData())
            {
                PlayerStageData playerStageData = new PlayerStageData();
                playerStageData.SetId(stageData.ID);
                if (missionData.GetId() == 1 && stageData.ID == 1)
                {
                    playerStageData.SetLock(false);
                }
                playerMissionData.GetPlayerStagesData().Add(playerStageData);
            }
            playerData.GetPlayerMissionsData().Add(playerMissionData);
        }
    }


    /// <summary>
    /// The single write path for player data. The parameter shadows the static field, and every
    /// call in this class passes that static field.
    /// </summary>
    public static void SavePlayerDataToFile(PlayerData playerData)
    {
        Debug.Log("Saving PlayerData");
        DataManager.getInstance().savePlayerData(playerData);
    }




}
