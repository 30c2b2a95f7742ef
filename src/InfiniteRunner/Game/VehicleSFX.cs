/*
 * Gives a traffic vehicle its look, sound and motion, from a child object of that vehicle. `Start`
 * may apply one random material to the parent and all its child renderers. It can start
 * alternating two light groups, and in half the cases starts polling to honk once. `OnEnable` adds
 * a looping 3D engine source and, for vehicles with lights, a siren. While `isMoving`, `Update`
 * slides the parent against the player's forward direction.
 */
using Debug=UnityEngine.Debug;
using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.Player;

namespace InfiniteRunner.Game
{
	public class VehicleSFX : MonoBehaviour
	{
		public float forwardSpeed = 0f;
		public bool isActivated = false;
		public bool isMoving = false;
		public bool isTruck = false;
		AudioSource srcHorn, srcEngine;
		public bool hasHonked = false;

        public GameObject lightsA = null, lightsB = null;
        public bool hasFlashingLights = false;
        bool showLightsA = true;

	    public List<Material> materialOptions = new List<Material>();

        public void Start ()
        {
            if (materialOptions.Count > 0)
            {
                // The integer `Random.Range` excludes the upper bound, giving an index from 0 to
                // `Count-1`.
                Material m = materialOptions[Random.Range(0, materialOptions.Count)];
                MeshRenderer mr = transform.parent.GetComponent<MeshRenderer>();
                if (mr != null)
                {
                    mr.material = m;
                }
                // `GetComponentsInChildren` includes the parent's own renderer, so it receives the
                // same material again.
                foreach (MeshRenderer mrc in transform.parent.GetComponentsInChildren<MeshRenderer>())
                {
                    mrc.material = m;
                }
            }

            if (hasFlashingLights)
            {
                // The first toggle comes after a random 0.5–1 s, then one every 0.4 s, so several
                // vehicles do not flash in step.
                InvokeRepeating("FlashLights", Random.Range(0.5f, 1f), 0.4f);
            }

            if (Random.value > 0.5f)
            {
                // Polls every 0.1 s from the start; the horn itself waits until `isActivated`
                // becomes true.
                InvokeRepeating("SoundHorn", 0f, 0.1f);
            }
        }

		void OnEnable ()
		{
			// Each enable adds a new `AudioSource` component; nothing here removes it.
			AudioSource engineSrc = gameObject.AddComponent<AudioSource>();
			engineSrc.loop = true;
			engineSrc.minDistance = 2.5f;
			engineSrc.maxDistance = 15f;
			engineSrc.panStereo = 1f;
			engineSrc.spread = 180f;
			engineSrc.volume = CustomManager.me.engineVolume; 

			if (isTruck)
            {			
				engineSrc.clip = CustomManager.me.sfxTruckEngine;
			}
			else
			{
				engineSrc.clip = CustomManager.me.sfxCarEngine;
			}
			// Linear rolloff keeps full volume within 2.5 units and fades to silence at 15.
			engineSrc.rolloffMode = AudioRolloffMode.Linear;
			engineSrc.spatialBlend = 1f;
			engineSrc.Play();
			// The horn plays through the engine source via `PlayOneShot`, layered over the looping
			// engine clip.
			srcHorn = engineSrc;

            if (hasFlashingLights)
            {
                AudioSource sirenSrc = gameObject.AddComponent<AudioSource>(); 
                sirenSrc.loop = true;
                sirenSrc.minDistance = 2.5f;
                sirenSrc.maxDistance = 15f;
                sirenSrc.panStereo = 1f;
                sirenSrc.spread = 180f;
                sirenSrc.volume = 0.5f;
                sirenSrc.rolloffMode = AudioRolloffMode.Linear;
                sirenSrc.clip = CustomManager.me.sfxSiren;
                sirenSrc.spatialBlend = 1f;
                sirenSrc.Play();
            }
		}

        void OnDestroy ()
		{

		}

		void Update ()
		{
			if (isMoving)
			{
				// The offset is speed times frame time, e.g. speed 10 at 60 fps moves about 0.167
				// units per frame, toward the player.
				transform.parent.localPosition += -PlayerController.instance.transform.forward * forwardSpeed * Time.deltaTime;
			}
		}

        void FlashLights()
        {
            // Each call flips the flag so exactly one of the two light groups is visible.
            showLightsA = !showLightsA;
            lightsA.SetActive(showLightsA);
            lightsB.SetActive(!showLightsA);
        }

		void SoundHorn ()
		{
			if (isActivated && !hasHonked)
			{
				srcHorn.PlayOneShot(CustomManager.me.sfxHorn);
				// Once set, `hasHonked` stops any further horn, although the poll keeps running.
				hasHonked = true;
			}
        }

	}
}
