/*
 * Spawns the enemies of the current mission and steers an on-screen icon toward the first live
 * mission target, declaring a win once no targets remain. Start picks the mission from GameManager
 * and calls SpawnMission, which fills targets; Update then consumes that list. Bots report their
 * death through CheckBotInTargetList, which removes them from the list. In free mode a fixed
 * mission set is spawned, the icon is hidden and each reported kill spawns a new fighter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JetFighter;
using CnControls;

public class GameMissionController : MonoBehaviour
{
    /// <summary>
    /// One spawn entry: count copies of prefab, placed by myType, optionally counted toward
    /// winning.
    /// </summary>
    [System.Serializable]
    public struct Enemie
    {
        public GameObject prefab;
        public int count;
        /// <summary>
        /// Only entries with this set are added to targets, so the mission ends when these are
        /// gone.
        /// </summary>
        public bool isTargetOfMission;
        public BotType myType;
    }
    [System.Serializable]
    public struct MissionTargets
    {
        public Enemie[] enemiesList;
        public string missionDescription;
    }
    public static GameMissionController instance;
    [SerializeField] private Canvas canvas;
    [SerializeField] private IslandGenerator islandGenerator;
    public MissionTargets[] missions;
    [SerializeField] private Text missionInfoText;
    /// <summary>
    /// Live mission targets; Update tracks index 0 and declares a win when the list is empty.
    /// </summary>
    public List<Bot> targets;
    [SerializeField] private GameObject fighterForFreeMode;


    public enum BotType
    {
        Grounded,
        Airplane,
        Ship,
    }

    /// <summary>
    /// Screen-space indicator that Update moves to the target's projected position or pins to a
    /// screen edge.
    /// </summary>
    public RectTransform missionTargetIcon;

    private void Awake()
    {
        instance = this;
    } 

    /// <summary>
    /// Shows the mission description for three seconds, then hides it; run as a coroutine from
    /// Start.
    /// </summary>
    public IEnumerator ShowMissionInfo()
    { 
        missionInfoText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        missionInfoText.gameObject.SetActive(false);
    }   

    /// <summary>
    /// SpawnMission runs before the description is read, and both use the same index from
    /// GameManager.
    /// </summary>
    void Start()
    {
        if (GameManager.instance.isMissionMode)
        {
            int index = GameManager.instance.curMission;

            //Spawn Missions
            SpawnMission(index);
            missionInfoText.text = missions[index].missionDescription;
            StartCoroutine(ShowMissionInfo());
        }
        else
        {
            // Free mode always spawns the set stored at missions index 10, so the array needs at
            // least eleven entries.
            SpawnMission(10);
            missionInfoText.gameObject.SetActive(false);
            missionTargetIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Airplanes start on flying waypoints, ships on ship waypoints and grounded units on island
    /// spawn points. An unmatched type only logs a message and leaves spawnedBot null, so nothing
    /// is added to targets.
    /// </summary>
    void SpawnMission(int id)
    {
        for (int j = 0; j < missions[id].enemiesList.Length; j++)
        {
            for (int i = 0; i < missions[id].enemiesList[j].count; i++)
            {
                GameObject spawnedBot = null;
                switch(missions[id].enemiesList[j].myType)
                {
                    case BotType.Airplane:
                        spawnedBot = Instantiate(missions[id].enemiesList[j].prefab, 
                            WaypointsController.instance.flyingWaypoints.GetContinousPoint(true),
                            Quaternion.identity);
                        break;
                    case BotType.Ship:
                        spawnedBot = Instantiate(missions[id].enemiesList[j].prefab,
                            WaypointsController.instance.shipWaypoints.GetContinousPoint(false),
                            Quaternion.identity);
                        break;
                    case BotType.Grounded:
                        spawnedBot = Instantiate(missions[id].enemiesList[j].prefab,
                            islandGenerator.GetSpawnPosition(),
                            Quaternion.identity);
                        break;
                    default:
                        Debug.Log("Выход за свич,АХТУНГ!");
                        break;
                }
                if (missions[id].enemiesList[j].isTargetOfMission && spawnedBot != null)
                {
                    targets.Add(spawnedBot.GetComponent<Bot>());
                }
                
            }
        }
    }

    /// <summary>
    /// Removing a bot that is not in the list changes nothing, so any bot may report here. The icon
    /// is reset to the left edge at mid-height, half its scaled width in from the border.
    /// </summary>
    public void CheckBotInTargetList(Bot bot)
    {
        targets.Remove(bot);
        missionTargetIcon.position = new Vector3(missionTargetIcon.rect.width / 2 * canvas.scaleFactor,
            Screen.height / 2f, 0);

        if (!GameManager.instance.isMissionMode)
        {
            Instantiate(fighterForFreeMode, WaypointsController.instance.flyingWaypoints.GetContinousPoint(true), Quaternion.identity);
        }
    }


    /// <summary>
    /// Unity's null check is true for destroyed objects, so a target destroyed without reporting is
    /// dropped here, one per frame.
    /// </summary>
    private void Update()
    {
        if (GameManager.instance.isMissionMode)
        {
            if (targets.Count > 0)
            {
                if (targets[0] == null)
                {
                    targets.RemoveAt(0);
                }
                else
                {

                    Vector3 targetPosition = Camera.main.WorldToScreenPoint(targets[0].transform.position);
                    targetPosition.z = 0;

                    // Keeps the icon fully on screen vertically; e.g. height 1080, icon height 100
                    // and scale 1 limit y to 50 through 1030.
                    targetPosition.y = Mathf.Clamp(targetPosition.y, missionTargetIcon.rect.height / 2 * canvas.scaleFactor,
                        Screen.height - missionTargetIcon.rect.height / 2 * canvas.scaleFactor);
                    // A positive dot product with the camera's forward axis means the target is in
                    // front, so its projection is usable and only needs clamping.
                    if (Vector3.Dot(Camera.main.transform.forward, targets[0].transform.position - Camera.main.transform.position) > 0)
                    {
                        targetPosition.x = Mathf.Clamp(targetPosition.x, missionTargetIcon.rect.width / 2 * canvas.scaleFactor,
                                Screen.width - missionTargetIcon.rect.width / 2 * canvas.scaleFactor);
                    }
                    else
                    {
                        // Behind the camera, the projection is mirrored, so y is flipped and x is
                        // pinned to the edge on the target's side. A clamped y of 200 becomes 880
                        // at height 1080, and the range stays 50 to 1030.
                        if (Vector3.Dot(Camera.main.transform.right, targets[0].transform.position - Camera.main.transform.position) > 0)
                        {
                            targetPosition.y = Screen.height - targetPosition.y;
                            targetPosition.x = Screen.width -
                                (missionTargetIcon.rect.width / 2 * canvas.scaleFactor);
                        }
                        else
                        {
                            targetPosition.y = Screen.height - targetPosition.y;
                            targetPosition.x = missionTargetIcon.rect.width / 2 * canvas.scaleFactor;
                        }
                    }
                    missionTargetIcon.position = targetPosition;
                }
            }
            else
            {
                // Disabling the component stops Update, so WinGame is called once; a mission with
                // no targets wins on its first frame.
                missionTargetIcon.gameObject.SetActive(false);
                GameManager.instance.WinGame();
                Debug.Log("You win Mission!");
                this.enabled = false;
            }
        }
    }
}
