/*
 * Wheel of twelve player badges. CreateBadges spawns them around the centre one by one. StartSpin
 * and StopSpin set a target speed, which Update approaches at a fixed acceleration, and while the
 * wheel turns the badge whose world z rotation is nearest zero is marked selected. GetTimeForAngle
 * estimates how long a spin must last to stop on a given angle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Roulette : MonoBehaviour {

	private const float maxAngularVelocity = 180;
	private const float angularAcceleration = 90;

	public bool IsStopped {
		get { return targetAngularVelocity == 0 && currentAngularVelocity == 0; }
	}

	public GameObject BadgePrefab;
	public GameObject SpinButtonParent;
	public int[] Cards;

	private float targetAngularVelocity;
	private float currentAngularVelocity;
	private List<GameObject> badges = new List<GameObject>();
	
	private void Update () {
		if (currentAngularVelocity != targetAngularVelocity) {
			float step = Time.deltaTime * angularAcceleration;
			// Velocity moves toward the target at 90°/s² and is clamped so it never overshoots;
			// going from 0 to 180°/s or back takes 2 s.
			if (currentAngularVelocity < targetAngularVelocity) {
				currentAngularVelocity = Mathf.Min(currentAngularVelocity + step, targetAngularVelocity);
			} else if (currentAngularVelocity > targetAngularVelocity) {
				currentAngularVelocity = Mathf.Max(currentAngularVelocity - step, targetAngularVelocity);
			}
		}

		if (currentAngularVelocity != 0) {			
			// A negative z rotation turns the wheel clockwise.
			transform.Rotate(new Vector3(0, 0, -currentAngularVelocity * Time.deltaTime));

			var closestBadge = FindClosestBadge();
			foreach (var b in badges) {
				b.GetComponent<PlayerBadge>().SetSelected(b == closestBadge);
			}
		}
	}

	public void CreateBadges() {
		StartCoroutine(CreateBadgesRoutine());
	}

	private IEnumerator CreateBadgesRoutine() {
		SpinButtonParent.transform.localScale = Vector3.zero;
		GetComponent<AudioSource>().Play();
		var angleShift = 30;
		var i = 0;
		// Angles 360, 330 ... 30 give twelve holders, so Cards needs at least twelve ids. Each
		// holder is turned by angle+30, each badge sits 320 units out, and a new badge appears
		// every 0.1 s.
		for (var angle = 360f; angle > 0; angle -= angleShift) {
			var badgeParent = new GameObject("Badge Holder");
			badgeParent.transform.SetParent(transform);
			badgeParent.transform.localScale = Vector3.one; 
			badgeParent.transform.localPosition = Vector3.zero;

			var badge = Instantiate(BadgePrefab);
			badge.name = "Badge";
			badge.GetComponent<PlayerBadge>().PlayerId = Cards[i];
			badge.transform.SetParent(badgeParent.transform);
			badge.transform.localScale = Vector3.zero;
			badge.transform.localPosition = new Vector3(0, 320f, 0);

			badges.Add(badge);

			badgeParent.transform.Rotate(new Vector3(0, 0, angle + angleShift));

			yield return new WaitForSeconds(0.1f); 

			i += 1;
		}

		SpinButtonParent.transform.DOScale(Vector3.one, 1.0f).SetEase(Ease.OutElastic, 1.1f, 0.6f);
	}

	public GameObject FindClosestBadge() {
		GameObject closestBadge = null;
		var closestAngle = float.MaxValue;
		foreach (var badge in badges) {
			var angle = badge.transform.rotation.eulerAngles.z;
			// Maps z into (-180, 180], so 350° counts as -10° and wins over 15°.
			if (angle > 180) {
				angle -= 360;
			}

			if (closestBadge == null || Mathf.Abs(angle) < Mathf.Abs(closestAngle)) {
				closestBadge = badge;
				closestAngle = angle;
			}
		}

		return closestBadge;
	}

	public float GetTimeForAngle(float angleDelta) {
		if (angleDelta > 360) {
			angleDelta -= 360;
		} else if (angleDelta < 0) {
			angleDelta += 360;
		}
        
		var timeDelta = UnityEngine.Random.Range(0f, 0.5f);

		var accelerationTime = 2.0f;
		// Spinning up from 0 to 180°/s takes 2 s and covers 90/2*2² = 180°. This 2 s must match
		// maxAngularVelocity/angularAcceleration.
		var accelerationDistance = angularAcceleration / 2 * Mathf.Pow(accelerationTime, 2);
		var fullCycleDistance = (accelerationDistance * 2) + (timeDelta * maxAngularVelocity);
		var fullCycleTime = (accelerationTime * 2) + timeDelta;

		// Example: a timeDelta of 0.25 gives fullCycleDistance 405 and remainingAngle
		// angleDelta+315. For an angleDelta of 90 that is 405°, or 2.25 s more, so the result is
		// 4.25+2.25 s minus one frame.
		var remainingAngle = angleDelta - ((fullCycleDistance % 360) - 360);
		var remainingTime = remainingAngle / maxAngularVelocity;

		return fullCycleTime + remainingTime - Time.deltaTime;
	}

	public void StartSpin() {
		targetAngularVelocity = maxAngularVelocity;
	}

	public void StopSpin() {
		targetAngularVelocity = 0;
	}
}
