// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.Direct3DX.dll, namespace
// Microsoft.DirectX.Direct3D): Mesh, AttributeRange, Line and Sprite, accepting calls and drawing
// nothing, the text Font, and Direct3DXException. Only the members the program calls.
using System;

namespace Microsoft.DirectX.Direct3D
{
    public class Direct3DXException : DirectXException
    {
        public Direct3DXException() { }
        public Direct3DXException(string message) : base(message) { }
    }

    [Flags]
    public enum MeshFlags { Managed = 0x220 }

    public struct AttributeRange
    {
        public int AttributeId;
        public int FaceStart;
        public int FaceCount;
        public int VertexStart;
        public int VertexCount;
    }

    public class Mesh : IDisposable
    {
        public Mesh(int numFaces, int numVertices, MeshFlags options, VertexFormats vertexFormat, Device device) { }

        public void SetIndexBufferData(object data, LockFlags flags) { }

        public void SetVertexBufferData(object data, LockFlags flags) { }

        public void SetAttributeTable(AttributeRange[] table) { }

        public void DrawSubset(int attributeID) { }

        public void Dispose() { }
    }

    public class Line : IDisposable
    {
        public Line(Device device) { }

        public bool GlLines { get; set; }

        public float Width { get; set; }

        public void Draw(Vector2[] vertexList, int color) { }

        public void Dispose() { }
    }

    public class Sprite : IDisposable
    {
        public Sprite(Device device) { }

        public void Dispose() { }
    }

    /// <summary>A text font on a device: accepts DrawText and draws nothing.</summary>
    public class Font : IDisposable
    {
        public Font(Device device, System.Drawing.Font font) { }

        public int DrawText(Sprite sprite, string text, int x, int y, System.Drawing.Color color)
        {
            return 0;
        }

        public void Dispose() { }
    }
}
