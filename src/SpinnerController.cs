/*
 * Runs one round of spinning for a player card. Start draws a pack and lays out the wheel, Spin
 * charges currency and starts the wheel, and Update waits for the wheel to stop before it records
 * the pack and calls RevealCard. A private state field only moves forward, from WAITING_SPIN
 * through SPINNING to CARD_REVEAL, so each step runs once per scene load. The pack ids that Update
 * saves to PlayerPrefs are read back by RevealCard's tween callbacks, so the save must come before
 * the reveal.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts;

public class SpinnerController : MonoBehaviour {

    private enum State {
        WAITING_SPIN,
        SPINNING,
        CARD_REVEAL
    }
    public GameObject ParticleHolder;
    public GameObject CardHolder;
    public ScoreDisplay ScoreDisplay;
    /// <summary>
    /// Only Spin and Update change this, and nothing moves it back, so a new round needs
    /// ReloadScene.
    /// </summary>
    private State state = State.WAITING_SPIN;
    private int[] randomCards;
    /// <summary>
    /// Set by GetRouletteCards in Start; SpinWheel uses it to decide how long the wheel turns.
    /// </summary>
    private int chosenCardIndex;
    private GameObject rouletteGameObject;
    /// <summary>
    /// Static, so its value survives scene reloads and the ad alternation carries from one round to
    /// the next.
    /// </summary>
    private static bool shouldShowInterstitialAd = true;
    public BaseDialog InsufficientCurrencyDialog;

    void Start () {
        rouletteGameObject = transform.FindChild("Rotator").gameObject;
        randomCards = CleverRandomizer.GetCards();
        int[] rouletteCards = CleverRandomizer.GetRouletteCards(randomCards, out chosenCardIndex);
        Roulette roulette = rouletteGameObject.GetComponent<Roulette>();
        roulette.Cards = rouletteCards;
        roulette.CreateBadges();
    }
	
    void Update () {
        // Setting CARD_REVEAL first makes this block run only on the first frame the wheel is seen
        // stopped.
        if (state == State.SPINNING && rouletteGameObject.GetComponent<Roulette>().IsStopped) {
            state = State.CARD_REVEAL;
            int playerId = rouletteGameObject.GetComponent<Roulette>().FindClosestBadge().GetComponent<PlayerBadge>().PlayerId;
            // Used only as a set of already collected ids; its values stay null.
            Dictionary<int, object> currentCollection = new Dictionary<int, object>();
            foreach (int id in PlayerData.GetCollectedPlayers()) {
                currentCollection[id] = null;
            }
            // The landed player goes first, then the drawn cards without repeats, so index 0 is
            // always the wheel's pick; landing on 7 with cards {4,7,9} gives {7,4,9}.
            List<int> packetIds = new List<int>();
            packetIds.Add(playerId);
            foreach (int id in randomCards) {
                if (!packetIds.Contains(id)) {
                    packetIds.Add(id);
                }
            }
            // Must be built before AddCollectedPlayers below; afterwards every id would count as
            // collected and this list would be empty.
            List<int> newPacketIds = new List<int>();
            foreach (int id in packetIds) {
                if (!currentCollection.ContainsKey(id)) {
                    newPacketIds.Add(id);
                }
            }
            // RevealCard reads LastPacketIds back, so these saves must happen before it is called.
            PlayerPrefsX.SetIntArray(PrefKeys.LastPacketIds, packetIds.ToArray());
            PlayerPrefsX.SetIntArray(PrefKeys.LastNewPacketIds, newPacketIds.ToArray());
            PlayerData.AddCollectedPlayers(packetIds.ToArray());
            ScoreDisplay.UpdateScore();
            LeaderboardHelper.SaveScore(GameData.GetScore());
            RevealCard();
            StartCoroutine(ShowInterstitialDelayed());
        }
    }

    /// <summary>
    /// After 2.5 s this flips the static flag and shows the ad only when the flag becomes true; the
    /// flag starts true, so the first run shows nothing and the next shows an ad. If the scene
    /// reloads before the wait ends, the coroutine stops and the flag is left unchanged.
    /// </summary>
    IEnumerator ShowInterstitialDelayed() {
        yield return new WaitForSeconds(2.5f);
        shouldShowInterstitialAd = !shouldShowInterstitialAd;
        if (shouldShowInterstitialAd) {
            Heyzap.HZInterstitialAd.Show();
        }
    }

    public void Spin() {
        // Calls in any other state are ignored, so pressing during a spin or after the reveal
        // charges nothing.
        if (state == State.WAITING_SPIN) {
            if (GameData.SpendCurrencyValue(GameData.SpinCurrencyCost)) {
                Analytics.TrackEvent("spin", "success");
                state = State.SPINNING;
                StartCoroutine(SpinWheel());
            } else {
                Analytics.TrackEvent("spin", "insufficient_funds");
                InsufficientCurrencyDialog.Show();
            }
        }
    }

    IEnumerator SpinWheel() {
        transform.Find("SpinButtonParent").Find("SpinButton").GetComponent<AudioSource>().Play();
        transform.Find("SpinButtonParent").Find("SpinParticles").gameObject.SetActive(true);
        Roulette rotator = rouletteGameObject.GetComponent<Roulette>();
        // The landing spot is set by how long the wheel spins, not by a target angle: each step of
        // chosenCardIndex takes 30 degrees off a full turn, so index 1 gives 360 degrees and index
        // 3 gives 300.
        float spinTime = rotator.GetTimeForAngle(360f - 30f * (chosenCardIndex - 1));
        rotator.StartSpin();
        yield return new WaitForSeconds(spinTime);
        // Update polls IsStopped and reads the closest badge, rather than trusting the index to
        // have landed.
        rotator.StopSpin();
    }

    private void RevealCard() {
        Transform openPackButtonParent = CardHolder.transform.FindChild("OpenPackButtonParent");
        Transform spinButtonParent = transform.FindChild("SpinButtonParent");
        spinButtonParent.DOScale(new Vector3(0f, 0f, 1f), .3f).SetEase(Ease.InElastic, 1.1f, .4f);
        GameObject chosenBadge = rouletteGameObject.GetComponent<Roulette>().FindClosestBadge();
        // Every seat except the chosen one gets a Rigidbody2D with random gravity and torque, so
        // its badge falls away, and the seat is destroyed two seconds later.
        foreach (Transform seatTransform in rouletteGameObject.transform) {
            GameObject badgeGameObject = seatTransform.FindChild("Badge").gameObject;
            if (badgeGameObject != chosenBadge) {
                Destroy(seatTransform.gameObject, 2f);
                Rigidbody2D badgeBody = badgeGameObject.AddComponent<Rigidbody2D>();
                badgeBody.gravityScale = UnityEngine.Random.Range(3f, 3.8f);
                badgeBody.AddTorque(UnityEngine.Random.Range(-30f, 30f));
            }
        }
        PlayerBadge chosenPlayerBadge = chosenBadge.GetComponent<PlayerBadge>();
        chosenPlayerBadge.SetSelected(false);
        var data = PlayerData.GetPlayerData();
        PlayerData.PlayerStruct playerStruct = data[chosenPlayerBadge.PlayerId];
        // Ratings above 85 pay the excess, so 92 gives 7 coins; 85 or below pays 1.
        int coinReward = 0;
        if (playerStruct.rating > 85) {
            coinReward = playerStruct.rating - 85;
        } else {
            coinReward = 1;
        }
        chosenBadge.transform.SetParent(CardHolder.transform.Find("Holder"));
        chosenBadge.transform.DOLocalMove(new Vector3(0f, 40f, 0f), .3f).SetDelay(.2f).SetEase(Ease.OutBack, 1.6f, .5f);
        // Fires when the rotation ends, at about 0.7 s; the coin reward is granted only here,
        // together with the burst effects.
        chosenBadge.transform.DORotate(Vector3.zero, .5f).SetDelay(.2f).SetEase(Ease.OutBack, 1.6f, .5f).OnComplete(() => {
            ParticleHolder.transform.Find("ParticleBoom").gameObject.SetActive(true);
            CardHolder.transform.Find("SunburstParticle").gameObject.SetActive(true);
            CardHolder.transform.Find("CoinParticles").gameObject.SetActive(true);
            chosenBadge.GetComponent<PlayerBadge>().HasShine = true;
            GameData.RechargeCurrencyValue(coinReward);
            openPackButtonParent.GetComponent<AudioSource>().Play();
        });
        // Fires at about 1.0 s and reads the saved pack back. It needs at least three ids, because
        // it uses entries 1 and 2 for two copies of the chosen badge. The copies are placed behind
        // it with SetAsFirstSibling and fan out left and right, the right one 0.4 s later.
        chosenBadge.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), .2f).SetDelay(.8f).SetEase(Ease.OutBack, 1.6f, .5f).OnComplete(() => {
            int[] packIDs = PlayerPrefsX.GetIntArray(PrefKeys.LastPacketIds);
            GameObject extraBadge1 = Instantiate(chosenBadge);
            extraBadge1.GetComponent<PlayerBadge>().SetPlayerId(packIDs[1]);
            extraBadge1.transform.SetParent(CardHolder.transform.Find("Holder"));
            extraBadge1.transform.SetAsFirstSibling();
            extraBadge1.transform.localPosition = chosenBadge.transform.localPosition;
            extraBadge1.transform.localEulerAngles = Vector3.zero;
            extraBadge1.transform.localScale = Vector3.one * 1.2f;
            extraBadge1.transform.DORotate(new Vector3(0f, 0f, 10f), .4f);
            extraBadge1.transform.DOLocalMoveX(-65f, .4f);
            GameObject extraBadge2 = Instantiate(chosenBadge);
            extraBadge2.GetComponent<PlayerBadge>().SetPlayerId(packIDs[2]);
            extraBadge2.transform.SetParent(CardHolder.transform.Find("Holder"));
            extraBadge2.transform.SetAsFirstSibling();
            extraBadge2.transform.localPosition = chosenBadge.transform.localPosition;
            extraBadge2.transform.localEulerAngles = Vector3.zero;
            extraBadge2.transform.localScale = Vector3.one * 1.2f;
            extraBadge2.transform.DORotate(new Vector3(0f, 0f, -10f), .4f).SetDelay(.4f);
            extraBadge2.transform.DOLocalMoveX(65f, .4f).SetDelay(.4f);
        });
        // Pops in from zero scale at the same 0.8 s mark at which the chosen badge starts to grow.
        openPackButtonParent.gameObject.SetActive(true);
        openPackButtonParent.localScale = Vector3.zero;
        openPackButtonParent.DOScale(Vector3.one, .5f).SetDelay(.8f)
            .SetEase(Ease.OutBack, 1.6f, .5f);
    }

    public bool HasRevealedCard() {
        return state == State.CARD_REVEAL;
    }

    /// <summary>
    /// A fresh load resets the state and draws a new pack, while the static ad flag keeps its
    /// value.
    /// </summary>
    public void ReloadScene() {
        Application.LoadLevel("spin");
    }

    public void LoadPacketContentsExplorer() {
        Application.LoadLevel("pack_contents");
    }
}
