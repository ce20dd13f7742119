// Stand-in for Unity's Rect: a 2D rectangle.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

        public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }

        public override string ToString() { return "(x:" + x.ToString("F2") + ", y:" + y.ToString("F2") + ", width:" + width.ToString("F2") + ", height:" + height.ToString("F2") + ")"; }
    }
}
