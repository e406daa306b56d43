// Stand-in for 2D Toolkit's text mesh and sprites: they keep what is set on them; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;
}

public class tk2dBaseSprite : MonoBehaviour {
	public int spriteId;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	public void SetSprite (int newSpriteId) { spriteId = newSpriteId; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite {
	public Rect ClipRect = new Rect (0, 0, 1, 1);
}
