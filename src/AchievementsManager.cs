/*
 * Keeps one persistent set of achievement flags, sets them from game events and mirrors each
 * unlock to Steam. The first instance becomes the static Instance, and later copies destroy their
 * own GameObject. OnEnable subscribes to the GameManager stage and state events and to the weapon
 * Shooted event. Each handler picks a flag, sets it through UnlockAchievement and passes a
 * matching ID to UnlockAchievementSteam. Start loads the saved flags and initializes the Steam
 * API, whose result gates every Steam call, and flags reach SaveManager only through
 * SaveAchievements.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class AchievementsManager : MonoBehaviour
{
    #region Variables
        /// <summary>
        /// One flag per achievement; each field name is also its SaveManager key and the ID that
        /// UnlockAchievementSteam accepts.
        /// </summary>
        public bool Level30, Level60, Level90, Level120, Level125, VersusPlayed, PongPlayed, CollectorPlayed, RocketFired, Level1, Winter1, Neon1, AllNeon, AllWinter, Crazy, Builder, Lives5, MaxGlaive, AllColorGlaive;
        /// <summary>
        /// Holds the result of SteamAPI.Init from Start; it is false until Start runs, so a Steam
        /// unlock requested earlier is skipped.
        /// </summary>
        public bool isSteamRunning;

        public static AchievementsManager Instance;

    #endregion

    #region Awake

        private void Awake()
        {
            // The first instance claims the singleton; a duplicate destroys its own GameObject,
            // which also runs its OnDisable and removes its handlers.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
            // Keeps the manager and its flags alive across scene loads.
            DontDestroyOnLoad(this);
        }

    #endregion

    #region Enable/Disable

        /// <summary>
        /// Each subscription here is paired with a removal in OnDisable; a handler left on these
        /// static events would outlive this object.
        /// </summary>
        protected void OnEnable()
        {
            GameManager.OnStageFinished += OnStageFinished;
            GameManager.OnStateChanged += OnStateChanged;
            Core.Weapon.Shooted += OnShooted;
        }

            private void OnShooted(Core.Weapon weapon)
            {
                // Only rocket launcher shots count; every other weapon type is ignored.
                if (weapon is Core.Weapons.RocketLauncher)
                {
                    UnlockAchievement(ref RocketFired);
                    UnlockAchievementSteam("RocketFired");
                }
            }

            private void OnStateChanged(GameManager gm)
            {
                // Runs on every state change while the mode's objective is BeatPlayer; repeats set
                // the flag again and resend the same Steam call.
                if (gm.Mode.objective == Core.Mode.Objective.BeatPlayer)
                {
                UnlockAchievement(ref VersusPlayed);
                UnlockAchievementSteam("VersusPlayed");
                }
            }

        protected void OnDisable()
        {
            GameManager.OnStageFinished -= OnStageFinished;
            GameManager.OnStateChanged -= OnStateChanged;
            Core.Weapon.Shooted -= OnShooted;
        }

            private void OnStageFinished(GameManager gameManager, StageEndArgs args)
            {
                // Lost stages unlock nothing.
                if (!args.winned)
                    return;

                // The mode checks are independent of the stage switch below, so one won stage can
                // unlock a mode achievement and a stage achievement together.
                if (args.mode.objective == Core.Mode.Objective.DestroyShapes)
                {
                    UnlockAchievement(ref CollectorPlayed);
                    UnlockAchievementSteam("CollectorPlayed");
                    Debug.Log("Achievement unlocked: Collector");
                }

                if (args.mode.pong)
                {
                    UnlockAchievement(ref PongPlayed);
                    UnlockAchievementSteam("PongPlayed");
                    Debug.Log("Achievement unlocked: PongPlayed");
                }

                // Stages 1, 30 and 50 depend on the active scene name, while 60, 90, 120 and 125
                // unlock in any scene; every other stage number unlocks nothing. For example,
                // winning stage 30 in NeonStage unlocks AllNeon, in Stage1 it unlocks Level30, and
                // in WinterStage it unlocks nothing.
                switch(args.stage)
                {
                    case 1:
                        switch (SceneManager.GetActiveScene().name)
                        {
                            case "Stage1":
                                UnlockAchievement(ref Level1);
                                UnlockAchievementSteam("Level1");
                                Debug.Log("Achievement unlocked: Level1");
                                break;
                            case "WinterStage":
                                UnlockAchievement(ref Winter1);
                                UnlockAchievementSteam("Winter1");
                                Debug.Log("Achievement unlocked: Winter1");
                                break;
                            case "NeonStage":
                                UnlockAchievement(ref Neon1);
                                UnlockAchievementSteam("Neon1");
                                Debug.Log("Achievement unlocked: Neon1");
                                break;
                        }
                        break;
                    case 30:
                        switch (SceneManager.GetActiveScene().name)
                        {
                            case "Stage1":
                                UnlockAchievement(ref Level30);
                                UnlockAchievementSteam("Level30");
                                Debug.Log("Achievement unlocked: Level30");
                                break;
                            case "NeonStage":
                                UnlockAchievement(ref AllNeon);
                                UnlockAchievementSteam("AllNeon");
                                Debug.Log("Achievement unlocked: AllNeon");
                                break;
                        }
                        break;
                    case 50:
                        // Winter's completion achievement is tied to stage 50 rather than 30.
                        if(SceneManager.GetActiveScene().name == "WinterStage")
                        {
                            UnlockAchievement(ref AllWinter);
                            UnlockAchievementSteam("AllWinter");
                            Debug.Log("Achievement unlocked: AllWinter");
                        }
                        break;
                    case 60:
                        UnlockAchievement(ref Level60);
                        UnlockAchievementSteam("Level60");
                        Debug.Log("Achievement unlocked: Level60");
                        break;
                    case 90:
                        UnlockAchievement(ref Level90);
                        UnlockAchievementSteam("Level90");
                        Debug.Log("Achievement unlocked: Level90");
                        break;
                    case 120:
                        UnlockAchievement(ref Level120);
                        UnlockAchievementSteam("Level120");
                        Debug.Log("Achievement unlocked: Level120");
                        break;
                    case 125:
                        UnlockAchievement(ref Level125);
                        UnlockAchievementSteam("Level125");
                        Debug.Log("Achievement unlocked: Level125");
                        break;

                }
            }

    #endregion

    #region Start

        /// <summary>
        /// Each flag is stored as an int: a missing key reads as the default 0 and so false, and
        /// any nonzero value reads as true. It runs from Start, so a flag set in memory before then
        /// is replaced by its saved value.
        /// </summary>
        private void LoadAchievements()
        {
            Level30 = System.Convert.ToBoolean(SaveManager.GetInt("Level30", 0));
            Level60 = System.Convert.ToBoolean(SaveManager.GetInt("Level60", 0));
            Level90 = System.Convert.ToBoolean(SaveManager.GetInt("Level90", 0));
            Level120 = System.Convert.ToBoolean(SaveManager.GetInt("Level120", 0));
            Level125 = System.Convert.ToBoolean(SaveManager.GetInt("Level125", 0));
            VersusPlayed = System.Convert.ToBoolean(SaveManager.GetInt("VersusPlayed", 0));
            PongPlayed = System.Convert.ToBoolean(SaveManager.GetInt("PongPlayed", 0));
            CollectorPlayed = System.Convert.ToBoolean(SaveManager.GetInt("CollectorPlayed", 0));
            RocketFired = System.Convert.ToBoolean(SaveManager.GetInt("RocketFired", 0));
            Level1 = System.Convert.ToBoolean(SaveManager.GetInt("Level1", 0));
            Winter1 = System.Convert.ToBoolean(SaveManager.GetInt("Winter1", 0));
            Neon1 = System.Convert.ToBoolean(SaveManager.GetInt("Neon1", 0));
            AllWinter = System.Convert.ToBoolean(SaveManager.GetInt("AllWinter", 0));
            AllNeon = System.Convert.ToBoolean(SaveManager.GetInt("AllNeon", 0));
            Builder = System.Convert.ToBoolean(SaveManager.GetInt("Builder", 0));
            Crazy = System.Convert.ToBoolean(SaveManager.GetInt("Crazy", 0));
            Lives5 = System.Convert.ToBoolean(SaveManager.GetInt("Lives5", 0));
            MaxGlaive = System.Convert.ToBoolean(SaveManager.GetInt("MaxGlaive", 0));
            AllColorGlaive = System.Convert.ToBoolean(SaveManager.GetInt("AllColorGlaive", 0));
        }

    #endregion

    #region Save/Restore

        /// <summary>
        /// Writes every flag back as 1 or 0 under the same keys LoadAchievements reads. A key added
        /// to one method must be added to the other, or it will not round-trip.
        /// </summary>
        public void SaveAchievements()
        {
            SaveManager.Set("Level30", System.Convert.ToInt32(Level30));
            SaveManager.Set("Level60", System.Convert.ToInt32(Level60));
            SaveManager.Set("Level90", System.Convert.ToInt32(Level90));
            SaveManager.Set("Level120", System.Convert.ToInt32(Level120));
            SaveManager.Set("Level125", System.Convert.ToInt32(Level125));
            SaveManager.Set("VersusPlayed", System.Convert.ToInt32(VersusPlayed));
            SaveManager.Set("PongPlayed", System.Convert.ToInt32(PongPlayed));
            SaveManager.Set("CollectorPlayed", System.Convert.ToInt32(CollectorPlayed));
            SaveManager.Set("RocketFired", System.Convert.ToInt32(RocketFired));
            SaveManager.Set("Level1", System.Convert.ToInt32(Level1));
            SaveManager.Set("Winter1", System.Convert.ToInt32(Winter1));
            SaveManager.Set("Neon1", System.Convert.ToInt32(Neon1));
            SaveManager.Set("AllWinter", System.Convert.ToInt32(AllWinter));
            SaveManager.Set("AllNeon", System.Convert.ToInt32(AllNeon));
            SaveManager.Set("Builder", System.Convert.ToInt32(Builder));
            SaveManager.Set("Crazy", System.Convert.ToInt32(Crazy));
            SaveManager.Set("Lives5", System.Convert.ToInt32(Lives5));
            SaveManager.Set("MaxGlaive", System.Convert.ToInt32(MaxGlaive));
            SaveManager.Set("AllColorGlaive", System.Convert.ToInt32(AllColorGlaive));
        }

    #endregion

    #region Achievements

        /// <summary>
        /// Changes only the in-memory flag passed by reference; persisting it needs a later
        /// SaveAchievements call. The log shows the flag's value before the change.
        /// </summary>
        public void UnlockAchievement (ref bool achievement)
        {
            Debug.Log(achievement.ToString());
            if(!achievement)
                achievement = true;
        }

        void Start()
        {
            LoadAchievements();

            // isSteamRunning is assigned only here, so the Steam state is decided once at startup
            // and not retried.
            if (Steamworks.SteamAPI.Init())
            {
                isSteamRunning = true;
                Debug.Log("Steam On");
            }
            else
            {
                Debug.Log("Steam Off");
                isSteamRunning = false;
            }

        }

        /// <summary>
        /// Translates an internal ID into the Steam achievement name and uploads stats right away,
        /// one StoreStats per unlock. An ID without a case falls through with no effect, and
        /// nothing is sent while isSteamRunning is false.
        /// </summary>
        public void UnlockAchievementSteam(string achievementID)
        {
            if (!isSteamRunning)
            {
                Debug.Log("Steam Off");
                return;
            }

            // Several Steam names differ from the internal IDs (for example, Level30 maps to
            // 30stages and Lives5 to 5lives), so a new achievement needs its own case with the
            // exact Steam name.
            switch (achievementID)
            {
                case "Level30":
                    Steamworks.SteamUserStats.SetAchievement("30stages");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Level60":
                    Steamworks.SteamUserStats.SetAchievement("60stages");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Level90":
                    Steamworks.SteamUserStats.SetAchievement("90stages");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Level120":
                    Steamworks.SteamUserStats.SetAchievement("120stages");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Level125":
                    Steamworks.SteamUserStats.SetAchievement("125stages");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "VersusPlayed":
                    Steamworks.SteamUserStats.SetAchievement("versusplayed");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "PongPlayed":
                    Steamworks.SteamUserStats.SetAchievement("pongplayed");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "CollectorPlayed":
                    Steamworks.SteamUserStats.SetAchievement("collectorplayed");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "RocketFired":
                    Steamworks.SteamUserStats.SetAchievement("rocketfired");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Level1":
                    Steamworks.SteamUserStats.SetAchievement("1stage");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Lives5":
                    Steamworks.SteamUserStats.SetAchievement("5lives");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "MaxGlaive":
                    Steamworks.SteamUserStats.SetAchievement("maxGlaive");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Winter1":
                    Steamworks.SteamUserStats.SetAchievement("Winter1");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Neon1":
                    Debug.Log("Achievement Unlocked! Neon1");
                    Steamworks.SteamUserStats.SetAchievement("Neon1");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "AllNeon":
                    Steamworks.SteamUserStats.SetAchievement("AllNeon");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "AllWinter":
                    Steamworks.SteamUserStats.SetAchievement("AllWinter");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Crazy":
                    Steamworks.SteamUserStats.SetAchievement("Crazy");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "Builder":
                    Steamworks.SteamUserStats.SetAchievement("Builder");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
                case "AllColorGlaive":
                    Steamworks.SteamUserStats.SetAchievement("AllColorGlaive");
                    Steamworks.SteamUserStats.StoreStats();
                    break;
            }
        }

    #endregion
}
