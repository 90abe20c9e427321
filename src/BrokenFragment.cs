using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrokenFragment : MonoBehaviour {
    private const float LIFETIME = 10f;

    private Rigidbody rig;

	private Vector3 originPos = Vector3.zero;
	private Vector3 originEulers = Vector3.zero;

    void Awake() {
        // Start pose recorded once, so every reuse starts from the same place.
        originPos = transform.position;
        originEulers = transform.rotation.eulerAngles;
    }

    void OnEnable() {
        // A fresh Rigidbody is added on each enable; OnDisable or Update removes it. The first
        // lifetime is 10 × 3 = 30 s.
        rig = gameObject.AddComponent<Rigidbody>();
        rig.mass = 0.1f;

		StartCoroutine (LifeTimeCoroutine (LIFETIME * 3f));
    }

    void OnDisable() {
        transform.position = originPos;
        transform.rotation = Quaternion.Euler(originEulers);

        if (rig != null) {
            Destroy (rig);
        }
    }

    void Update() {
        if (rig != null) {
            if (rig.velocity.magnitude < 0.01f && (transform.position - originPos).magnitude > 0.01f) {
                // Once the fragment has left its start and settles, it loses physics and its 30 s timer is replaced by a
                // shorter one. Only the random part is divided, giving 10 ± 3.33 s, from 6.67 to
                // 13.33.
                Destroy(rig);

                StopAllCoroutines();
                StartCoroutine(LifeTimeCoroutine(LIFETIME + Random.Range(-LIFETIME, LIFETIME) / 3f));
                // Cleared so the settle check runs once per enable.
                rig = null;
            }
        }
    }

	private IEnumerator LifeTimeCoroutine (float lifetime) {
		yield return new WaitForSeconds (lifetime);
		gameObject.SetActive (false);
	}
}
