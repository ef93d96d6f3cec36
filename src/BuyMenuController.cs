/*
 * Sells a medkit and weapons for in-game money through number keys, drops each bought item near
 * the player, and shows a price panel while Tab is held. Awake caches the player and the level's
 * enable flag, and Update does nothing while that flag is false. Each purchase first asks
 * GameController to spend the price, and only on success spawns the pickup and shows a line from
 * the pilot. ShowIntroText plays three timed talkie lines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class BuyMenuController : MonoBehaviour
{
    public Transform medikitPrefab;
    public Transform[] weaponPrefabs;
    public int medikitPrice;
    /// <summary>
    /// Read with the same index as weaponPrefabs, so both arrays must share an order and hold every
    /// index that Update uses (0 to 5).
    /// </summary>
    public int[] weaponPrices;
    private Transform player;
    public Sprite pilotPortrait;
    public string pilotName;
    public GameObject guiParent;
    /// <summary>
    /// Set once in Awake, so a later change to the level's enableBuyMenu is not seen here.
    /// </summary>
    private bool isEnabled;


    private void Awake() {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        isEnabled = LevelData.Find().enableBuyMenu;
    }

    public static BuyMenuController Find() {
        return GameObject.FindGameObjectWithTag("BuyMenu").GetComponent<BuyMenuController>();
    }

    public void SummonMedikit() {
        if (GameController.Find().TrySpendMoney(medikitPrice)) {
            SpawnPickup(medikitPrefab);
            GameController.Find().DisplayTalkieText(pilotPortrait, pilotName, "Medkit coming right up!", 3.77f);
        }
    }

    public void SummonWeapon(int i) {
        if (GameController.Find().TrySpendMoney(weaponPrices[i])) {
            SpawnPickup(weaponPrefabs[i]);
            GameController.Find().DisplayTalkieText(pilotPortrait, pilotName, "Weapon coming right up!", 3.77f);
        }
    }

    public void ShowIntroText() {
        StartCoroutine(ShowIntroTextCoroutine());
    }

    private IEnumerator ShowIntroTextCoroutine() {
        GameController.Find().DisplayTalkieText(pilotPortrait, pilotName, "Hi, Jock here! I'll be watching you during your mission in my office.", 6);
        // Each wait equals the 6 seconds passed as display time.
        yield return new WaitForSeconds(6);
        GameController.Find().DisplayTalkieText(pilotPortrait, pilotName, "If there is anything you need, tell me. I'll upload it to you.", 6);
        yield return new WaitForSeconds(6);
        GameController.Find().DisplayTalkieText(pilotPortrait, pilotName, "It's not free though. If you want to take a look at my prices press TAB.", 6);
        yield return null;
    }

    private void SpawnPickup(Transform type) {
        Vector3 spawn = player.position;
        // The integer overload excludes the upper bound, so each offset is -2, -1, 0 or 1 units.
        spawn.x += Random.Range(-2, 2);
        spawn.z += Random.Range(-2, 2);

        NavMeshHit hit;
        // Moves the point to the nearest NavMesh position within 1000 units on any area (mask -1),
        // so the drop sits over walkable ground.
        NavMesh.SamplePosition(spawn, out hit, 1000, -1);

        // The pickup appears 20 units above that point.
        Instantiate(type, hit.position + Vector3.up * 20, Quaternion.identity);
    }

    private void Update() {
        if (isEnabled) {
            // The else-if chain allows at most one purchase per frame, and keys 2 to 7 map to
            // weapon indices 0 to 5.
            if (Input.GetKeyDown(KeyCode.Alpha1)) {
                SummonMedikit();
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2)) {
                SummonWeapon(0);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3)) {
                SummonWeapon(1);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha4)) {
                SummonWeapon(2);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha5)) {
                SummonWeapon(3);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha6)) {
                SummonWeapon(4);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha7)) {
                SummonWeapon(5);
            }

            // Shows the panel on the frame Tab goes down and hides it on the frame Tab comes up,
            // so it is visible only while held.
            if (Input.GetKeyDown(KeyCode.Tab)) {
                guiParent.SetActive(true);
            }
            else if (Input.GetKeyUp(KeyCode.Tab)) {
                guiParent.SetActive(false);
            }
        }
    }
}
