/*
 * Reads and writes deck layouts as a binary record list: an int count, then for each deck a name
 * string, a type int, three position floats, two ints and two bools. The resource loader also
 * reads one trailing float into the CanvasScaler. The numbered loader reads from the project's
 * layout folder and registers each As, Draw and Game position with ListDeckCreator. SaveLayout
 * writes the same records plus canvas_ratio, to a chosen number or to the next free global count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;

public class LayoutScript : MonoBehaviour {
  public List<strLayoutDeck> layoutDecks;
  public float canvas_ratio;
  public enum DeckType { Draw, As, Game, StockPile};
  public int toLoad;

  /// <summary>
  /// Reads a Resources text asset named after Globals.Instance.layout, so its field order must
  /// match SaveLayout.
  /// </summary>
  public void LoadLayout() {
    layoutDecks.Clear();
    TextAsset tas = Resources.Load("Layouts/" + Globals.Instance.layout.ToString()) as TextAsset;
    Stream ms = new MemoryStream(tas.bytes);
    if (ms == null) {
      throw new Exception("Fail to load file " + Globals.Instance.layout + ".txt");
    }
    BinaryReader br = new BinaryReader(ms);

    br.BaseStream.Seek(0, SeekOrigin.Begin);

    int count = br.ReadInt32();
    for (int i = 0; i < count; i++) {
      layoutDecks.Add(new strLayoutDeck());
      layoutDecks[i].dName = br.ReadString();
      layoutDecks[i].type = (DeckType)br.ReadInt32();
      float x = br.ReadSingle();
      float y = br.ReadSingle();
      float z = br.ReadSingle();
      layoutDecks[i].pos = new Vector3(x, y, z);
      layoutDecks[i].startCount = br.ReadInt32();
      layoutDecks[i].maxCount = br.ReadInt32();
      layoutDecks[i].interact = br.ReadBoolean();
      layoutDecks[i].hideBase = br.ReadBoolean();
    }
    
    // This float follows every deck record and sets the width/height match, which requires a
    // CanvasScaler on this object.
    GetComponent<CanvasScaler>().matchWidthOrHeight = br.ReadSingle();

    br.Close();
    ms.Close();
  }
 
  /// <summary>
  /// Reads the same records but not the trailing canvas float.
  /// </summary>
  public void LoadLayout(int j) {
    layoutDecks.Clear();


		using FileStream fs = new FileStream("Assets/_Layouts/" + j.ToString() + ".txt",FileMode.Open, FileAccess.Read, FileShare.ReadWrite);	
    if (fs == null) {
      throw new Exception("Fail to load file " + j + ".txt");
    }
    
    BinaryReader br = new BinaryReader(fs);

    br.BaseStream.Seek(0, SeekOrigin.Begin);

    int count = br.ReadInt32();
    int drawID = -1;
    int gameID = -1;
    // Clears earlier registrations before this layout's decks are added.
    ListDeckCreator.Reset();
    for (int i = 0; i < count; i++) {
      layoutDecks.Add(new strLayoutDeck());
      layoutDecks[i].dName = br.ReadString();
      layoutDecks[i].type = (DeckType)br.ReadInt32();
      float x = br.ReadSingle();
      float y = br.ReadSingle();
      float z = br.ReadSingle();
      layoutDecks[i].pos = new Vector3(x, y, z);
      if (layoutDecks[i].type == DeckType.As) {
        ListDeckCreator.SetASDeck(layoutDecks[i].pos);
      }
      else if (layoutDecks[i].type == DeckType.Draw) {
        if (drawID == -1) {
          drawID = i;
        }
        // The index counts from the first Draw deck, so types Game, Draw, Draw give drawID 1 and
        // indices 0 and 1.
        ListDeckCreator.SetDrawDeck (layoutDecks[i].pos, i - drawID);
      } else if (layoutDecks[i].type == DeckType.Game) {
        if (gameID == -1) {
          gameID = i;
        }
        ListDeckCreator.SetGameDeck (layoutDecks[i].pos, i - gameID);
      }
      layoutDecks[i].startCount = br.ReadInt32();
      layoutDecks[i].maxCount = br.ReadInt32();
      layoutDecks[i].interact = br.ReadBoolean();
      layoutDecks[i].hideBase = br.ReadBoolean();
    }

    br.Close();
    fs.Close();
  }

  /// <summary>
  /// With replace, file i is written, and otherwise the file is named after LayoutCount.val.
  /// </summary>
  public void SaveLayout(bool replace = false, int i = 0) {
    
		using FileStream fs = new FileStream("Assets/_Layouts/" + (replace ? i.ToString() : Globals.Instance.LayoutCount.val.ToString()) + ".txt",FileMode.OpenOrCreate , FileAccess.Write, FileShare.ReadWrite );
    BinaryWriter bw = new BinaryWriter(fs);
    bw.Write(layoutDecks.Count);
    foreach (strLayoutDeck sld in layoutDecks) {
      bw.Write(sld.dName);
      bw.Write((int)sld.type);
      bw.Write(sld.pos.x);
      bw.Write(sld.pos.y);
      bw.Write(sld.pos.z);
      bw.Write(sld.startCount);
      bw.Write(sld.maxCount);
      bw.Write(sld.interact);
      bw.Write(sld.hideBase);
    }
    bw.Write(canvas_ratio);
    fs.Close();
    Debug.Log("Layout " + (replace ? i.ToString() : Globals.Instance.LayoutCount.val.ToString()) + " saved!");
    Debug.Log (layoutDecks.Count);
    // Only a new file advances the count, so the next new save gets a fresh number.
    if (!replace) {
      Globals.Instance.LayoutCount.val++;
    }
  }
}

/// <summary>
/// Holds one deck's settings, and these methods neither save nor load toDelete.
/// </summary>
[System.Serializable]
public class strLayoutDeck {
	public LayoutScript.DeckType type;
	public Vector3 pos;
	public int startCount;
	public int maxCount;
	public bool toDelete;
  public string dName;
  public bool interact;
  public bool hideBase;
}
