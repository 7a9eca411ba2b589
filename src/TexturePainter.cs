using UnityEngine;

public enum Painter_BrushMode { PAINT, DECAL, RENDER, REPAINT, TEXTURE }

public class TexturePainter : MonoBehaviour {
	public Material baseMaterial;
	public Texture2D canvasTexture;
	public bool HaveToSave;
	public bool isPainting;
	public void Init() { }
	public void SetBrushMode(Painter_BrushMode mode) { }
	public void SetBrushColor(Color c) { }
	public void SetBrushSize(float size) { }
	public void SetDecalRotation(float rotation) { }
	public void SetDecalSize(float size) { }
	public void SetDecalSprite(Sprite sprite) { }
	public void ClearBrushes() { }
	public void UndoLastBrush() { }
	public void SaveTexture(bool toDisk) { }
	public void SaveTextureOnHDD(string path) { }
}
