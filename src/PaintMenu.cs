/*
 * Car paint editor. It drives a TexturePainter over the current garage car and switches among five
 * tool panels (Texture, Paint, Decals, Effect, Repaint) with left and right arrows. BeginPaint
 * must run before the tools are used, because it sets infoCar and the save path and swaps the
 * car's body texture for the painter's canvas. Decal buttons are built once in Awake and call back
 * through SetCurrentDecal. BackAndSaveTexture writes the canvas to a per-car jpg when changes are
 * pending, while ResetTexture and OnClickMainTexture discard the painting and delete that file.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PaintMenu : MonoBehaviour {
	
	[Header ("GENERAL")]
	public TexturePainter myTexturePainter;
	public GameObject ColorPicker;
	public GameObject flecheLeft;
	public GameObject flecheRight;

	[Header ("REALTIME")]
	public CarInfoSmash infoCar;
	public string FilePathTexture;
	public List<RectTransform> allRectDecal;
	
	[Header ("SELECT TOOL")]
	public GameObject toolTexture;
	public GameObject toolPaint;
	public GameObject toolDecal;
	public GameObject toolRender;
	public GameObject toolRepaint;
	public Text txtSelectTool;
	public Image BrushColor;
	public Slider BrushSize;

	[Header ("TOOL PAINT")]
	public float defautlBrushSize = 0.35f;

	[Header ("TOOL REPAINT")]
	public Image RepaintColor;

	public Sprite[] allDecals;
	public Transform ScrollContent;
	public RectTransform ScrollContentSize;
	public GameObject DecalPrefab;
	public RectTransform SelectSprite;
	public Slider DecalRotation,DecalSize;
	[Header ("TOOL DECAL")]
	public float defautlDecalSize = 0.2f;

	[Header ("TOOL TEXTURE")]
	public Image mainTexture1;
	public Image mainTexture2;
	public Image mainTexture3;
	public Image mainTexture4;
	public Image mainTexture5;
	public Button mainTextureBT3;
	public Button mainTextureBT4;
	public Button mainTextureBT5;
	public Text textBestCP;

	/// <summary>
	/// Current tool index, kept within 0–4 by OnClickSelectTool; 0 is Texture and 4 is Repaint.
	/// </summary>
	int selectTool = 0;
	
	public void Awake ()
	{
		// Scroll content height grows by 100 units per two decals, e.g. 10 sprites give 500. Each
		// spawned button gets its index as ID, and allRectDecal keeps its RectTransform at that
		// same index for SetCurrentDecal.
		Vector2 vect = ScrollContentSize.sizeDelta;
		vect.y = 100 * allDecals.Length / 2f;
		ScrollContentSize.sizeDelta = vect;
		for (int i=0; i<allDecals.Length; i++) {
			GameObject go = Instantiate (DecalPrefab, ScrollContent) as GameObject;
			OneDecal once = go.GetComponent<OneDecal> ();
			once.ID = i;
			once.imgDecal.sprite = allDecals [i];
			allRectDecal.Add (go.GetComponent<RectTransform> ());
		}
	}
	
	public void BeginPaint ()
	{
		// Always reopens on the Texture tool.
		selectTool = 0;
		infoCar = Config.MyGarage.currentCar;
		SwitchTool ();

		flecheRight.SetActive (true);
		flecheLeft.SetActive (true);
		myTexturePainter.gameObject.SetActive (true);
		myTexturePainter.Init ();
		FilePathTexture = Application.persistentDataPath + "/car" + infoCar.ID + ".jpg";
		// Order matters: the car's current texture is copied into the painter's base material
		// before the body is pointed at the canvas, since reading it afterwards would return the
		// canvas instead.
		myTexturePainter.baseMaterial.mainTexture = infoCar.BodyTexture.mainTexture;
		infoCar.BodyTexture.mainTexture = myTexturePainter.canvasTexture;
		BrushSize.value = defautlBrushSize;
		DecalSize.value = defautlDecalSize;
		DecalRotation.value = 0;
		// Pushes the reset slider values into the painter explicitly.
		OnDecalSizeChanged ();
		OnDecalRotationChanged ();
		OnBrushSizeChanged ();

		int finishedRun = PlayerPrefs.GetInt ("finishedrun", 0);
		textBestCP.text = "FINISHED RUN : <color=orange>" + finishedRun.ToString () + "x</color>";

		// Each car owns five consecutive body textures, e.g. car 2 uses allBodyTextures indices 10
		// to 14.
		mainTexture1.sprite = CreateSpriteFromTexture (Config.MyGarage.allBodyTextures[infoCar.ID*5+0]);
		mainTexture2.sprite = CreateSpriteFromTexture (Config.MyGarage.allBodyTextures[infoCar.ID*5+1]);
		mainTexture3.sprite = CreateSpriteFromTexture (Config.MyGarage.allBodyTextures[infoCar.ID*5+2]);
		mainTexture4.sprite = CreateSpriteFromTexture (Config.MyGarage.allBodyTextures[infoCar.ID*5+3]);
		mainTexture5.sprite = CreateSpriteFromTexture (Config.MyGarage.allBodyTextures[infoCar.ID*5+4]);
		
		// Textures 3 and 4 need two finished runs and texture 5 needs four. For example,
		// finishedRun 3 enables buttons 3 and 4 but not 5. UNLOCKALL enables all three.
		if (finishedRun >= 2 || Config.UNLOCKALL) {
			mainTextureBT3.interactable = true;
			mainTextureBT4.interactable = true;
		}
		else {
			mainTextureBT3.interactable = false;
			mainTextureBT4.interactable = false;
		}
		if (finishedRun >= 4 || Config.UNLOCKALL) {
			mainTextureBT5.interactable = true;
		}
		else {
			mainTextureBT5.interactable = false;
		}
	}

	private Sprite CreateSpriteFromTexture (Texture tex)
	{
		// Wraps the whole texture with a centred pivot at 100 pixels per unit; the cast expects a
		// Texture2D.
		return Sprite.Create ((Texture2D) tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f), 100);
	}
	
	public void BackAndSaveTexture ()
	{
		// Writes only when the painter reports pending changes; the painter object is hidden
		// either way.
		if (myTexturePainter.HaveToSave) {
			myTexturePainter.SaveTextureOnHDD (FilePathTexture);
		}
		myTexturePainter.gameObject.SetActive (false);
	}
	
	public void ResetTexture ()
	{
		// Clearing HaveToSave stops a later BackAndSaveTexture from writing the discarded painting
		// back to disk.
		myTexturePainter.HaveToSave = false;
		myTexturePainter.ClearBrushes ();
		int selectBodyTexture = PlayerPrefs.GetInt ("car" + infoCar.ID.ToString () + "-texture", 0);
		// The stored choice is pinned to 0–5 and offset into the car's block of textures. The
		// car's saved jpg is then deleted, if it exists.
		selectBodyTexture = Mathf.Clamp (selectBodyTexture, 0, 5);
		myTexturePainter.baseMaterial.mainTexture = Config.MyGarage.allBodyTextures[infoCar.ID*5+selectBodyTexture];

		if (File.Exists (FilePathTexture)) {
			File.Delete (FilePathTexture);
		}
		if (Config.DEBUG)
			Debug.Log ("Reset texture");
	}
	
	public void OnUndo ()
	{
		myTexturePainter.UndoLastBrush ();
	}
	

	public void OnClickSelectTool (int sens)
	{
		// Moves by sens. Stepping past either end puts the index back and returns without calling
		// SwitchTool, e.g. 4 plus 1 becomes 4 with no click sound.
		selectTool +=sens;
		
		if (selectTool < 0) {
			selectTool = 0;
			return;
		}
		else if (selectTool > 4) {
			selectTool = 4;
			return;
		}
		else
			SwitchTool ();
	}

	void SwitchTool ()
	{
		Config.MyGarage.audioClic.Play ();
		
		// Every panel and the picker are hidden first, so only the chosen tool's UI remains.
		// Arrows are shown only where a neighbour exists: tool 0 gets only the right arrow and
		// tool 4 only the left.
		toolPaint.SetActive (false);
		toolDecal.SetActive (false);
		toolRender.SetActive (false);
		toolRepaint.SetActive (false);
		toolTexture.SetActive (false);
		ColorPicker.SetActive (false);
		myTexturePainter.SaveTexture (false);

		flecheLeft.SetActive (false);
		flecheRight.SetActive (false);

		switch (selectTool) {
		case 1:
			flecheRight.SetActive (true);
			flecheLeft.SetActive (true);
			ColorPicker.SetActive (true);
			toolPaint.SetActive (true);
			txtSelectTool.text = "Paint";
			myTexturePainter.SetBrushMode (Painter_BrushMode.PAINT);
			break;
		case 2:
			flecheRight.SetActive (true);
			flecheLeft.SetActive (true);
			toolDecal.SetActive (true);
			txtSelectTool.text = "Decals";
			myTexturePainter.SetBrushMode (Painter_BrushMode.DECAL);
			// Started by name so SetCursorPos can wait a frame after the decal panel is activated
			// before placing the marker on decal 0.
			StartCoroutine ("SetCursorPos");
			break;
		case 3:
			flecheRight.SetActive (true);
			flecheLeft.SetActive (true);
			toolRender.SetActive (true);
			txtSelectTool.text = "Effect";
			myTexturePainter.SetBrushMode (Painter_BrushMode.RENDER);
			break;
		case 4:
			flecheLeft.SetActive (true);
			ColorPicker.SetActive (true);
			toolRepaint.SetActive (true);
			txtSelectTool.text = "Repaint";
			myTexturePainter.SetBrushMode (Painter_BrushMode.REPAINT);
			break;
		case 0:
			flecheRight.SetActive (true);
			toolTexture.SetActive (true);
			txtSelectTool.text = "Texture";
			myTexturePainter.SetBrushMode (Painter_BrushMode.TEXTURE);
			break;
		}
	}

	public void SetColorPick (Color c)
	{
		// One picked colour feeds the Paint swatch, the Repaint swatch and the painter brush.
		BrushColor.color = c;
		RepaintColor.color = c;
		myTexturePainter.SetBrushColor (c);
	}

	public void OnBrushSizeChanged ()
	{
		myTexturePainter.SetBrushSize (BrushSize.value);
	}

	public void OnDecalRotationChanged ()
	{
		myTexturePainter.SetDecalRotation (DecalRotation.value);
	}

	public void OnDecalSizeChanged ()
	{
		myTexturePainter.SetDecalSize (DecalSize.value);
	}

	public void SetCurrentDecal (int id)
	{
		// id indexes both allRectDecal and allDecals, which Awake filled in the same order.
		SelectSprite.position = allRectDecal [id].position;
		myTexturePainter.SetDecalSprite (allDecals [id]);
	}

	IEnumerator SetCursorPos ()
	{
		yield return 0;
		SetCurrentDecal (0);
	}

	public void OnCickRenderMaterial (int effect)
	{
		// effect indexes textureEffects. The chosen texture goes into the body material's "_Cube"
		// slot and is stored under "car{ID}-render".
		infoCar.BodyTexture.SetTexture ("_Cube", Config.MyGarage.textureEffects [effect]);
		PlayerPrefs.SetInt ("car" + infoCar.ID.ToString () + "-render", effect);
		PlayerPrefs.Save ();
	}

	public void OnClickMainTexture (int txt)
	{
		// Stored first, because ResetTexture reads "car{ID}-texture" to pick the new base texture.
		PlayerPrefs.SetInt ("car" + infoCar.ID.ToString () + "-texture", txt);
		PlayerPrefs.Save ();
		ResetTexture ();
	}
}
