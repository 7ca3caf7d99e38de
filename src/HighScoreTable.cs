using UnityEngine;
using System.Collections.Generic;

using System;
using System.IO;

/// <summary>Saves the high score table.</summary>
public class HighScoreTable: MonoBehaviour
{
  // Constants.
  private const string SAVE_FILE = "/highscores.bsd";
  /// <summary>
  /// Entries are kept sorted best-first, so index 0 is the top score and the last index is the one
  /// a new score must beat.
  /// </summary>
  private const int MAX_ENTRIES = 20;

  /// <summary>Singleton.</summary>
  private static HighScoreTable gInstance;

  /// <summary>The entries.</summary>
  private List<Entry> _entries;

  /// <summary>An entry containing a high score.</summary>
  [Serializable]
  public class Entry {
    public string name;
    public int deathCount;
    public float time;

    public Entry(string name, int deathCount, float time) {
      this.name = name;
      this.deathCount = deathCount;
      this.time = time;
    }
  }

  /// <summary>Wrapper holding the entries when saved to disk.</summary>
  [Serializable]
  private class EntryList {
    public List<Entry> entries;
  }

  /// <summary>Determines whether or not the passed entry is a high score.</summary>
  /// <param name="deathCount">The death count.</param>
  /// <param name="time">The time to complete.</param>
  public static bool IsHighScore(int deathCount, float time) {
    // Returns false when no table exists in the scene, so callers never record a score without
    // one.
    if(gInstance != null) {
      return gInstance.IsHighScoreInternal(deathCount, time);
    }
    return false;
  }

  /// <summary>Gets the high score name.</summary>
  public static string GetHighScoreName() {
    if(gInstance != null && gInstance.highScore != null) {
      return gInstance.highScore.name;
    }
    return null;
  }

  /// <summary>Gets the high score death count.</summary>
  public static int GetHighScoreDeathCount() {
    if(gInstance != null && gInstance.highScore != null) {
      return gInstance.highScore.deathCount;
    }
    return 0;
  }

  /// <summary>Gets the high score time.</summary>
  public static float GetHighScoreTime() {
    if(gInstance != null && gInstance.highScore != null) {
      return gInstance.highScore.time;
    }
    return 0.0f;
  }

  /// <summary>Gets the high scores.</summary>
  public static List<Entry> GetHighScores() {
    if(gInstance != null) {
      // Returns a copy, so callers can iterate or change the list without touching the saved
      // table.
      return new List<Entry>(gInstance._entries);
    }
    return null;
  }

  /// <summary>Adds a high score to the leader board. If the high score is no longer valid it returns false.</summary>
  /// <param name="name">The name assosciated with the high score.</param>
  /// <param name="deathCount">The death count made to achieve the high score.</param>
  /// <param name="time">The time to achieve the high score.</param>
  public static bool AddHighScore(string name, int deathCount, float time) {
    // The rank is checked again here because the table may have changed since IsHighScore was
    // called; false means the score no longer qualifies.
    if(gInstance != null && gInstance.IsHighScoreInternal(deathCount, time)) {
      gInstance.AddEntry(name, deathCount, time);
      return true;
    }
    return false;
  }

  /// <summary>Gets the current high score.</summary>
  private Entry highScore {
    get {
      lock(_entries) {
        if(_entries.Count > 0) {
          return _entries[0];
        } else {
          return null;
        }
      }
    }
  }

  private void Awake() {
    // A second copy arriving with a new scene destroys itself. It still loads from disk below, so
    // the singleton's list is left alone.
    if(gInstance != null && gInstance != this) {
      Destroy(gameObject);
    } else {
      gInstance = this;
    }

    // Read out the high scores from disk. If none exists yet then create an empty high score table.
    LoadHighScores();
    DontDestroyOnLoad(gameObject);
  }

  private void LoadHighScores() {
    if(File.Exists(Application.persistentDataPath + SAVE_FILE)) {
      try {
        string json = File.ReadAllText(Application.persistentDataPath + SAVE_FILE);
        EntryList list = JsonUtility.FromJson<EntryList>(json);
        // A file that parses to null or has no list becomes an empty table rather than a null
        // list.
        _entries = list != null && list.entries != null ? list.entries : new List<Entry>();
      } catch(ArgumentException) {
        // Delete the file
        File.Delete(Application.persistentDataPath + SAVE_FILE);
        _entries = new List<Entry>();
        SaveHighScores();
      }
    } else {
      // Initialize high scores
      _entries = new List<Entry>();
      SaveHighScores();
    }
  }

  private void SaveHighScores() {
    EntryList list = new EntryList();
    list.entries = _entries;
    File.WriteAllText(Application.persistentDataPath + SAVE_FILE, JsonUtility.ToJson(list));
  }

  private bool IsHighScoreInternal(int deathCount, float time) {
    lock(_entries) {
      // Any score qualifies while fewer than MAX_ENTRIES are stored. Otherwise it must have fewer
      // deaths than the last entry, or the same deaths and a strictly shorter time.
      return _entries.Count < MAX_ENTRIES ||
        _entries[_entries.Count - 1].deathCount > deathCount || 
        (_entries[_entries.Count - 1].deathCount == deathCount && 
          _entries[_entries.Count - 1].time > time);
    }
  }

  private void AddEntry(string name, int deathCount, float time) {
    lock(_entries) {
      bool added = false;
      // Inserts before the first entry that is strictly worse. On a tie in deaths and time the new
      // entry goes after the existing ones, so the earlier run keeps its rank.
      for(int i = 0;!added && i < _entries.Count;i++) {
        if(_entries[i].deathCount > deathCount ||
          (_entries[i].deathCount == deathCount && _entries[i].time > time)) {
          _entries.Insert(i, new Entry(name, deathCount, time));
          added = true;
        }
      }

      // Add the entry if it wasn't inserted
      if(!added) {
        _entries.Add(new Entry(name, deathCount, time));
      }

      // Remove the last entry in the table if there's too many entries
      if(_entries.Count > MAX_ENTRIES) {
        _entries.RemoveAt(_entries.Count - 1);
      }
    }

    // Save the high scores
    SaveHighScores();
  }
}
