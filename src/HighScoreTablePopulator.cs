using UnityEngine;
using System.Collections.Generic;

/// <summary>Populates and initializes the high score table content with the score entries.</summary>
public class HighScoreTablePopulator: MonoBehaviour
{
  /// <summary>The header transform. The content below is the content area plus padding.</summary>
  public RectTransform header;

  /// <summary>The entry object to instantiate.</summary>
  public GameObject entryObject;

  /// <summary>The [un-scrollable] scroll view content.</summary>
  private RectTransform _content;

  /// <summary>The next position to place an entry in.</summary>
  private float _nextPosY;

  /// <summary>The spacing between entries.</summary>
  public float itemSpacing = 20.0f;

  private void Start() {
    // Initialize some variables.
    _content = GetComponent<RectTransform>();
    // Rows start one spacing below the bottom of the header. For example, with a header at y -10
    // and 50 high and spacing 20, the first row sits at -80.
    _nextPosY = header.anchoredPosition.y - header.rect.height - itemSpacing;

    // This is null when no HighScoreTable exists, and the loop below would then throw.
    List<HighScoreTable.Entry> entries = HighScoreTable.GetHighScores();

    // Place a high score entry for each high score.
    foreach(HighScoreTable.Entry entry in entries) {
      // Instantiate a high score entry and place it.
      GameObject obj = Instantiate(entryObject);
      // Parents to this transform. The content rect is the one resized below.
      obj.transform.SetParent(transform);
      RectTransform rect = obj.GetComponent<RectTransform>();
      rect.anchoredPosition = new Vector2(0.0f, _nextPosY);

      HighScoreEntry highScoreEntry = obj.GetComponent<HighScoreEntry>();
      highScoreEntry.SetEntry(entry.name, entry.deathCount, entry.time);
      // Each row moves down by its own height plus spacing. For example, rows 40 high starting at
      // -80 go to -80, -140, -200.
      _nextPosY -= rect.rect.height + itemSpacing;
    }

    // Set the size of the content so it'll scroll properly.
    _content.sizeDelta = new Vector2(_content.sizeDelta.x, Mathf.Abs(_nextPosY));
    _content.anchoredPosition = new Vector2(_content.anchoredPosition.x, 0.0f);
  }
}
