/*
 * Trigger area that makes the player speak lines. An Auto area gives each object that enters its
 * own countdown of waiting seconds, run in Progress, and starts a speech when it runs out; an
 * Interractive area starts one on interaction instead. StartSpeech runs as a coroutine that sends
 * each '/'-separated line of a localized speech to the talker's Say. While it runs, the talker is
 * in playingNow, so its timer pauses and no second speech starts. After finishing, the timer is
 * refilled if the talker is still inside.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeechArea : InteractiveObject
{
    public enum SpeachAreaType { Auto, Interractive }
    public float waiting;
    public SpeachAreaType type;
    public string[] speeches = new string[] { };
    private IDictionary<GameObject, float> timers = new Dictionary<GameObject, float>();
    private HashSet<GameObject> playingNow = new HashSet<GameObject>();
    public bool playOnce = false;
    /// <summary>
    /// Cleared on the first speech when playOnce is set, which turns the area off.
    /// </summary>
    private bool play = true;
    private bool isPlaying = false;
    /// <summary>
    /// Index of the last chosen speech, used to avoid picking the same one twice in a row.
    /// </summary>
    private int lastChosenSpeechIndex = -1;

    private IEnumerator StartSpeech(GameObject speechTalker)
    {
        // Only objects tagged Player speak, and only one speech per talker at a time.
        if (playingNow.Contains(speechTalker) || !play || !speechTalker.tag.Equals("Player"))
        {
            yield break;
        }

        if (playOnce)
        {
            play = false;
        }

        playingNow.Add(speechTalker);

        int speechIndex = UnityEngine.Random.Range(0, speeches.Length);
        if (lastChosenSpeechIndex == speechIndex)
        {
            // A repeat is moved to the next index, wrapping around: with 3 speeches and last index
            // 2, a roll of 2 becomes 0.
            speechIndex = (speechIndex + 1) % speeches.Length;
        }
        lastChosenSpeechIndex = speechIndex;
        string[] selectedSpeech = Localization.instance.Get(speeches[speechIndex]).Split(new char[] { '/' });

        foreach (string speech in selectedSpeech)
        {
            speechTalker.SendMessage("Say", speech);
            // Each line stays up for SPEECH_BUBBLE_MULTILINE_INTERVAL seconds before the next one.
            yield return new WaitForSeconds(GameConstants.SPEECH_BUBBLE_MULTILINE_INTERVAL);
        }

        playingNow.Remove(speechTalker);

        // Refills the countdown only if the talker is still inside; a talker that has left has no
        // timer.
        if (timers.ContainsKey(speechTalker))
        {
            timers[speechTalker] = waiting;
        }
    }

    public override void OnInterraction(GameObject gameObject)
    {
        base.OnInterraction(gameObject);

        if (type == SpeachAreaType.Interractive)
        {
            StartCoroutine(StartSpeech(gameObject));
        }
    }

    public override void Progress()
    {
        base.Progress();

        // Iterates over a copy of the keys, because writing timers[key] while enumerating the live
        // key collection would invalidate the enumerator.
        foreach (GameObject key in new List<GameObject>(timers.Keys))
        {
            if (!playingNow.Contains(key))
            {
                timers[key] -= Time.deltaTime;

                if (timers[key] <= 0)
                {
                    StartCoroutine(StartSpeech(key));
                }
            }
        }
    }

    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        if (type == SpeachAreaType.Auto)
        {
            // Dictionary.Add throws if this object already has a timer, so each object must leave
            // before it enters again.
            timers.Add(collider.gameObject, waiting);
        }
    }

    public override void OnCollisionEnded(Collider collider)
    {
        base.OnCollisionEnded(collider);
        if (timers.ContainsKey(collider.gameObject))
        {
            timers.Remove(collider.gameObject);
        }
    }
}
