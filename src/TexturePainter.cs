using UnityEngine;
using System.IO;
using System.Collections.Generic;

public enum Painter_BrushMode { PAINT, DECAL, RENDER, REPAINT, TEXTURE }

public class TexturePainter : MonoBehaviour {
	public Material baseMaterial;
	public Texture2D canvasTexture;
	public bool HaveToSave;
	public bool isPainting;
	//layer of the car body collider the rays must meet
	public int PaintLayer = 9;

	//a stroke keeps its settings and the uv of each dab, to be laid again
	class Stroke {
		public Painter_BrushMode mode;
		public Color color;
		public float size, rotation;
		public Sprite decal;
		public List<Vector2> points = new List<Vector2>();
	}

	readonly List<Stroke> strokes = new List<Stroke>();
	Stroke current;
	Texture lastBase;
	Painter_BrushMode mode = Painter_BrushMode.TEXTURE;
	Color brushColor = Color.white;
	float brushSize = 0.35f, decalSize = 0.2f, decalRotation;
	Sprite decalSprite;

	public void Init() {
		if (!baseMaterial) {
			baseMaterial = new Material();
		}
		strokes.Clear();
		current = null;
		isPainting = HaveToSave = false;
		brushColor = Color.white;
		brushSize = 0.35f;
		decalSize = 0.2f;
		decalRotation = 0f;
		Compose();
	}

	public void SetBrushMode(Painter_BrushMode m) { mode = m; }
	public void SetBrushColor(Color c) { brushColor = c; }
	public void SetBrushSize(float size) { brushSize = size; }
	//slider 0..1 is a part of a full turn, counterclockwise
	public void SetDecalRotation(float rotation) { decalRotation = rotation * 360f; }
	public void SetDecalSize(float size) { decalSize = size; }
	public void SetDecalSprite(Sprite sprite) { decalSprite = sprite; }

	void Update() {
		if (!baseMaterial) {
			return;
		}
		Sync();
		Vector2 uv;
		if (Input.GetMouseButtonDown(0)) {
			bool canPaint = mode == Painter_BrushMode.PAINT || mode == Painter_BrushMode.REPAINT || (mode == Painter_BrushMode.DECAL && decalSprite);
			if (canPaint && HitCar(out uv)) {
				current = new Stroke { mode = mode, color = brushColor, size = mode == Painter_BrushMode.DECAL ? decalSize : brushSize, rotation = decalRotation, decal = decalSprite };
				strokes.Add(current);
				AddDab(uv);
				isPainting = HaveToSave = true;
			}
		} else if (Input.GetMouseButton(0)) {
			//paint follows the mouse, a dab each frame it moved
			if (current != null && current.mode == Painter_BrushMode.PAINT && HitCar(out uv)) {
				Vector2 last = current.points[current.points.Count - 1];
				if (last.x != uv.x || last.y != uv.y) {
					AddDab(uv);
				}
			}
		} else {
			isPainting = false;
			current = null;
		}
	}

	bool HitCar(out Vector2 uv) {
		RaycastHit hit;
		bool ok = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f, 1 << PaintLayer);
		uv = hit.textureCoord;
		return ok;
	}

	void AddDab(Vector2 uv) {
		current.points.Add(uv);
		Dab(current, uv);
		canvasTexture.Apply();
	}

	void Dab(Stroke s, Vector2 uv) {
		int w = canvasTexture.width, h = canvasTexture.height;
		int cx = (int)(uv.x * w), cy = (int)(uv.y * h);
		if (s.mode == Painter_BrushMode.REPAINT) {
			Color[] px = new Color[w * h];
			System.Array.Fill(px, s.color);
			canvasTexture.SetPixels(px);
		} else if (s.mode == Painter_BrushMode.PAINT) {
			int r = Mathf.Max(1, (int)(s.size * w / 8f));
			for (int y = -r; y <= r; y++) {
				for (int x = -r; x <= r; x++) {
					if (x * x + y * y <= r * r) {
						Blend(cx + x, cy + y, s.color);
					}
				}
			}
		} else {
			//the decal's longer side is size * canvas width
			Texture2D tex = s.decal.texture;
			float k = Mathf.Max(1f, s.size * w) / Mathf.Max(tex.width, tex.height);
			float hw = tex.width * k / 2f, hh = tex.height * k / 2f;
			float cos = Mathf.Cos(s.rotation * Mathf.Deg2Rad), sin = Mathf.Sin(s.rotation * Mathf.Deg2Rad);
			int r = (int)Mathf.Sqrt(hw * hw + hh * hh) + 1;
			for (int y = -r; y <= r; y++) {
				for (int x = -r; x <= r; x++) {
					//canvas offset turned back into the decal's frame
					float sx = (x * cos + y * sin + hw) / k, sy = (y * cos - x * sin + hh) / k;
					if (sx >= 0 && sy >= 0 && sx < tex.width && sy < tex.height) {
						Blend(cx + x, cy + y, tex.GetPixel((int)sx, (int)sy));
					}
				}
			}
		}
	}

	//lays c over a canvas pixel by its alpha
	void Blend(int x, int y, Color c) {
		if (x >= 0 && y >= 0 && x < canvasTexture.width && y < canvasTexture.height) {
			canvasTexture.SetPixel(x, y, Color.Lerp(canvasTexture.GetPixel(x, y), c, c.a));
		}
	}

	void Sync() {
		if (baseMaterial.mainTexture != lastBase) {
			Compose();
		}
	}

	//canvas = base pixels (white 64x64 if no Texture2D) with the strokes on top
	void Compose() {
		lastBase = baseMaterial.mainTexture;
		Texture2D src = lastBase as Texture2D;
		if (src && src == canvasTexture) {
			//the car's canvas given back as base: paint over a copy of it
			baseMaterial.mainTexture = lastBase = src = Copy();
		}
		int w = src ? src.width : 64, h = src ? src.height : 64;
		if (!canvasTexture) {
			canvasTexture = new Texture2D(w, h);
		} else if (canvasTexture.width != w || canvasTexture.height != h) {
			canvasTexture.Reinitialize(w, h);
		}
		Color[] px = src ? src.GetPixels() : new Color[w * h];
		if (!src) {
			System.Array.Fill(px, Color.white);
		}
		canvasTexture.SetPixels(px);
		foreach (Stroke s in strokes) {
			foreach (Vector2 p in s.points) {
				Dab(s, p);
			}
		}
		canvasTexture.Apply();
	}

	Texture2D Copy() {
		Texture2D t = new Texture2D(canvasTexture.width, canvasTexture.height);
		t.SetPixels(canvasTexture.GetPixels());
		t.Apply();
		return t;
	}

	public void ClearBrushes() {
		strokes.Clear();
		current = null;
		Compose();
	}

	public void UndoLastBrush() {
		if (strokes.Count > 0) {
			strokes.RemoveAt(strokes.Count - 1);
			current = null;
			Compose();
		}
	}

	//bakes the strokes into a new base texture (they can no longer be undone)
	//toDisk: true when the canvas is written to disk too, so HaveToSave clears
	public void SaveTexture(bool toDisk) {
		if (toDisk) {
			HaveToSave = false;
		}
		if (strokes.Count == 0) {
			return;
		}
		Sync();
		baseMaterial.mainTexture = lastBase = Copy();
		strokes.Clear();
		current = null;
	}

	public void SaveTextureOnHDD(string path) {
		Sync();
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir)) {
			Directory.CreateDirectory(dir);
		}
		File.WriteAllBytes(path, canvasTexture.EncodeToJPG());
		SaveTexture(true);
	}
}
