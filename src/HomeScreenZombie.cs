/*
 * Plays a rise sound on start and, after 2.8 seconds, a breathing sound every 5 seconds. It walks
 * right at 1 unit per second once timerToSpawn runs out, and destroys itself when timerToDestroy
 * does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class HomeScreenZombie : MonoBehaviour
{
    public AudioSource audioSource;
    public float timerToSpawn = 3.2f;
    public float timerToDestroy = 60f;
    // Start is called before the first frame update
    void Start()
    {
        PlaySound("ZombieRise");
        
        StartCoroutine(StartZombieBreathing());
        
    }

    void InvokeBreathing()
    {
        PlaySound("ZombieBreathe2");
    }

    IEnumerator StartZombieBreathing()
    {
        yield return new WaitForSeconds(2.8f);
        InvokeRepeating("InvokeBreathing", 0, 5);
    }
    
    
    // Update is called once per frame
    void Update()
    {
        if (timerToSpawn > 0)
        {
            timerToSpawn -= Time.deltaTime;
        }

        if (timerToDestroy > 0)
        {
            timerToDestroy -= Time.deltaTime;
        }

        if (timerToSpawn <= 0)
        {
            transform.Translate(Vector3.right * 1 * Time.deltaTime);
        }

        if (timerToDestroy <= 0)
        {
            Destroy(gameObject);
        }
    }
    
    private void PlaySound(string name)
    {
        // Array.Find returns null when no sound has that name, so s.clip would then throw; the
        // volume is forced to 0.05 on every play.
        Sound s = System.Array.Find(AudioManager._instance.sounds, sound => sound.name == name);
        audioSource.clip = s.clip;
        audioSource.volume = 0.05f;
        audioSource.Play();
    }
}
