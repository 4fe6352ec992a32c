/*
 * Spawns copies of asset at its base every generationInterval seconds, while fewer than maxEnemies
 * spawned enemies are tracked in childrenList. Each spawn plays the generator's animation forward,
 * waits for the clip to end, plays it backward and then creates the enemy under the shared enemy
 * container. Destroyed enemies are pruned from childrenList each frame, which frees a slot for the
 * next spawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EnemyGenerator : BaseEntityBehaviour
{
    public GameObject asset;
    public int maxEnemies = 3;
    public float generationInterval = 3.0f;
    public float generationYOffset = 0;
    public bool skipFirst = false;
    private float timeToGenerate = 0;
    private IList<GameObject> childrenList = new List<GameObject>();

    public override void Progress()
    {
        base.Progress();

        if (childrenList.Count < maxEnemies)
        {
            if (timeToGenerate > 0)
            {
                timeToGenerate -= Time.deltaTime;
            }
            else
            {
                StartCoroutine(GenerateEnemy());
                timeToGenerate = generationInterval;

            }
        }
        CheckKilledEnemies();
    }

    private GameObject CreateNewEnemy()
    {
        var enemy = (GameObject)GameObject.Instantiate(asset);
        enemy.transform.parent = GameSingletons.GetEnemyContainer().transform;
        // Aligns the bottom of the enemy's collider with the bottom of the generator's, plus
        // generationYOffset: a generator 2 tall at y 5 has its bottom at 4, so an enemy 1 tall is
        // centred at 4.5.
        enemy.transform.position = new Vector3(transform.position.x, transform.position.y - collider.bounds.size.y / 2 + enemy.collider.bounds.size.y / 2 + generationYOffset, 0);
        enemy.SendMessage("SetVanishWhenDie");
        return enemy;
    }

    private void CheckKilledEnemies()
    {
        for (int i = 0; i < childrenList.Count; i++ )
        {
            // Destroyed objects compare equal to null through Unity's overloaded operator.
            if (childrenList[i] == null)
            {
                childrenList.RemoveAt(i);
            }
        }
    }

    public void Start()
    {
        // With skipFirst, the first spawn waits a full interval instead of happening on the first
        // frame.
        if (skipFirst)
        {
            timeToGenerate = generationInterval;
        }
    }

    private IEnumerator GenerateEnemy()
    {
        SetAllAnimationsSpeed(1);
        animation.wrapMode = WrapMode.Once;
        animation.Play();
        yield return new WaitForSeconds(animation.clip.length);
        SetAllAnimationsSpeed(-1);
        animation.Play();
        childrenList.Add(CreateNewEnemy());
    }
}
