/*
 * Queues TextData from a TextCreator and plays each entry through a fixed set of TextRunners.
 * NewText enqueues and, while the object is active, turns spawn mode on. Update then shows the
 * first queued text at once and each later one after spawnDelayBetweenTexts seconds, and only when
 * a passive runner is free. A runner that finishes goes back to the passive list and tells its
 * data it is done. Death clears the queue; respawn also clears it and returns every active runner
 * to the passive list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextRunnerController : MonoBehaviour
{
  public IOUtils.Spawnable spawnable;
  public TextCreator textCreator;
  public FloatVariable spawnDelayBetweenTexts;
  [ReadOnly] public List<TextRunner> activeRunners;
  public List<TextRunner> pasiveRunners;
  public List<TextData> queue;
  private float timer;
  private bool spawnMode;
  [ReadOnly] public bool firstTextSpawned;

  private TextRunner runner;

  void Awake()
  {
    queue = new List<TextData>();
    firstTextSpawned = false;
    spawnMode = false;
    for(int a = 0; a < pasiveRunners.Count; a++)
    {
      pasiveRunners[a].EOnTextDie += OnRunnerDone;
    }
    textCreator.EOnTextCreate += NewText;
    spawnable.EOnSpawn += OnSpawn;
    spawnable.EOnDie += OnDie;
  }

  public void NewText(TextData data)
  {
    queue.Add(data);
    if(gameObject.activeSelf && !spawnMode)
    {
      spawnMode = true;
    }
  }

  public void OnRunnerDone(TextRunner source)
  {
    source.textData.TextDone();
    activeRunners.Remove(source);
    pasiveRunners.Add(source);
  }

  void Update()
  {
    if(spawnMode)
    {
      if(!firstTextSpawned)
      {
        firstTextSpawned = true;
        timer = 0;
        if(pasiveRunners.Count > 0)
        {
          SpawnText();
        }
      }
      else
      {
        timer += Time.deltaTime;
        if(timer >= spawnDelayBetweenTexts.value && pasiveRunners.Count > 0)
        {
          timer = 0;
          SpawnText();
        }
      }
    }
  }

  public void SpawnText()
  {
    if(pasiveRunners.Count > 0)
    {
      runner = pasiveRunners[0];
      pasiveRunners.RemoveAt(0);
      activeRunners.Add(runner);
      // When reached through Update, the queue is non-empty here, because spawn mode turns on only
      // after an add and turns off whenever the queue empties or is cleared.
      runner.Run(queue[0]);
      queue.RemoveAt(0);
      if(queue.Count == 0)
      {
        spawnMode = false;
        firstTextSpawned = false;
      }
    }
  }

  public void OnDie(GameObject source)
  {
    queue.Clear();
    spawnMode = false;
    firstTextSpawned = false;
  }

  public void OnSpawn(IOUtils.Spawnable spawnable)
  {
    firstTextSpawned = false;
    spawnMode = false;
    queue.Clear();
    while(activeRunners.Count > 0)
    {
      runner = activeRunners[0];
      runner.textMesh.gameObject.SetActive(false);
      activeRunners.Remove(runner);
      pasiveRunners.Add(runner);
    }
  }
}
