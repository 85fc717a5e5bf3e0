// Stand-in for Managed DirectX 1.1 (Microsoft.DirectX.dll): Vector2, Vector3, Matrix and Plane with
// the math of the real library (row vectors, D3DX conventions), and DirectXException. Only the
// members the program calls.
using System;
using System.Reflection;

namespace Microsoft.DirectX
{
    /// <summary>Base of the exceptions thrown by DirectX.</summary>
    public class DirectXException : Exception
    {
        public DirectXException() { }
        public DirectXException(string message) : base(message) { }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float valueX, float valueY)
        {
            X = valueX;
            Y = valueY;
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float valueX, float valueY, float valueZ)
        {
            X = valueX;
            Y = valueY;
            Z = valueZ;
        }

        public static Vector3 Empty { get { return new Vector3(); } }

        /// <summary>Subtracts source from this vector, in place.</summary>
        public void Subtract(Vector3 source)
        {
            X -= source.X;
            Y -= source.Y;
            Z -= source.Z;
        }

        /// <summary>
        /// Cross, Dot and Normalize are public static members of the real Vector3, but here they
        /// are internal helpers for the matrix math below, so program code cannot call them through
        /// this stub.
        /// </summary>
        internal static Vector3 Cross(Vector3 left, Vector3 right)
        {
            return new Vector3(left.Y * right.Z - left.Z * right.Y,
                left.Z * right.X - left.X * right.Z,
                left.X * right.Y - left.Y * right.X);
        }

        internal static float Dot(Vector3 left, Vector3 right)
        {
            return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
        }

        internal static Vector3 Normalize(Vector3 source)
        {
            float length = (float)Math.Sqrt(Dot(source, source));
            return length == 0f ? source : new Vector3(source.X / length, source.Y / length, source.Z / length);
        }

        /// <summary>
        /// Projects this vector from screen space (viewport pixels, depth in MinZ..MaxZ) back into
        /// object space, in place, as D3DXVec3Unproject does.
        /// </summary>
        public void Unproject(object viewport, Matrix projection, Matrix view, Matrix world)
        {
            float vx = _member(viewport, "X"), vy = _member(viewport, "Y");
            float width = _member(viewport, "Width"), height = _member(viewport, "Height");
            float minZ = _member(viewport, "MinZ"), maxZ = _member(viewport, "MaxZ");
            Matrix inverse = Matrix.Invert(world * view * projection);
            float x = (X - vx) * 2f / width - 1f;
            float y = 1f - (Y - vy) * 2f / height;
            float z = maxZ == minZ ? Z : (Z - minZ) / (maxZ - minZ);
            this = inverse.TransformCoordinate(new Vector3(x, y, z));
        }

        /// <summary>
        /// Projects this vector from object space into screen space (viewport pixels, depth in
        /// MinZ..MaxZ), in place, as D3DXVec3Project does.
        /// </summary>
        public void Project(object viewport, Matrix projection, Matrix view, Matrix world)
        {
            float vx = _member(viewport, "X"), vy = _member(viewport, "Y");
            float width = _member(viewport, "Width"), height = _member(viewport, "Height");
            float minZ = _member(viewport, "MinZ"), maxZ = _member(viewport, "MaxZ");
            Vector3 v = (world * view * projection).TransformCoordinate(this);
            X = vx + (v.X + 1f) * width / 2f;
            Y = vy + (1f - v.Y) * height / 2f;
            Z = minZ + v.Z * (maxZ - minZ);
        }

        // The viewport is a Direct3D type the math assembly cannot name; its members are read by name.
        private static float _member(object source, string name)
        {
            Type type = source.GetType();
            FieldInfo field = type.GetField(name);
            object value = field != null ? field.GetValue(source) : type.GetProperty(name).GetValue(source, null);
            return Convert.ToSingle(value);
        }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity
        {
            get
            {
                Matrix m = new Matrix();
                m.M11 = m.M22 = m.M33 = m.M44 = 1f;
                return m;
            }
        }

        public static Matrix Zero { get { return new Matrix(); } }

        public static Matrix operator *(Matrix left, Matrix right)
        {
            return Multiply(left, right);
        }

        public static Matrix operator +(Matrix left, Matrix right)
        {
            Matrix m;
            m.M11 = left.M11 + right.M11; m.M12 = left.M12 + right.M12; m.M13 = left.M13 + right.M13; m.M14 = left.M14 + right.M14;
            m.M21 = left.M21 + right.M21; m.M22 = left.M22 + right.M22; m.M23 = left.M23 + right.M23; m.M24 = left.M24 + right.M24;
            m.M31 = left.M31 + right.M31; m.M32 = left.M32 + right.M32; m.M33 = left.M33 + right.M33; m.M34 = left.M34 + right.M34;
            m.M41 = left.M41 + right.M41; m.M42 = left.M42 + right.M42; m.M43 = left.M43 + right.M43; m.M44 = left.M44 + right.M44;
            return m;
        }

        public static Matrix Multiply(Matrix left, Matrix right)
        {
            float[] a = left._toArray(), b = right._toArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = a[i * 4] * b[j] + a[i * 4 + 1] * b[4 + j] + a[i * 4 + 2] * b[8 + j] + a[i * 4 + 3] * b[12 + j];
            return _fromArray(r);
        }

        public static Matrix Translation(Vector3 offset)
        {
            return Translation(offset.X, offset.Y, offset.Z);
        }

        public static Matrix Translation(float offsetX, float offsetY, float offsetZ)
        {
            Matrix m = Identity;
            m.M41 = offsetX;
            m.M42 = offsetY;
            m.M43 = offsetZ;
            return m;
        }

        /// <summary>Makes this matrix the translation by the offsets.</summary>
        public void Translate(float x, float y, float z)
        {
            this = Translation(x, y, z);
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            Matrix m = Identity;
            m.M11 = x;
            m.M22 = y;
            m.M33 = z;
            return m;
        }

        /// <summary>Roll about z first, then pitch about x, then yaw about y.</summary>
        public static Matrix RotationYawPitchRoll(float yaw, float pitch, float roll)
        {
            float cy = (float)Math.Cos(yaw), sy = (float)Math.Sin(yaw);
            float cp = (float)Math.Cos(pitch), sp = (float)Math.Sin(pitch);
            float cr = (float)Math.Cos(roll), sr = (float)Math.Sin(roll);
            Matrix z = Identity, x = Identity, y = Identity;
            z.M11 = cr; z.M12 = sr; z.M21 = -sr; z.M22 = cr;
            x.M22 = cp; x.M23 = sp; x.M32 = -sp; x.M33 = cp;
            y.M11 = cy; y.M13 = -sy; y.M31 = sy; y.M33 = cy;
            return z * x * y;
        }

        /// <summary>Right-handed view matrix looking from cameraPosition at cameraTarget.</summary>
        public static Matrix LookAtRH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 zaxis = cameraPosition;
            zaxis.Subtract(cameraTarget);
            zaxis = Vector3.Normalize(zaxis);
            Vector3 xaxis = Vector3.Normalize(Vector3.Cross(cameraUpVector, zaxis));
            Vector3 yaxis = Vector3.Cross(zaxis, xaxis);
            Matrix m = Identity;
            m.M11 = xaxis.X; m.M12 = yaxis.X; m.M13 = zaxis.X;
            m.M21 = xaxis.Y; m.M22 = yaxis.Y; m.M23 = zaxis.Y;
            m.M31 = xaxis.Z; m.M32 = yaxis.Z; m.M33 = zaxis.Z;
            m.M41 = -Vector3.Dot(xaxis, cameraPosition);
            m.M42 = -Vector3.Dot(yaxis, cameraPosition);
            m.M43 = -Vector3.Dot(zaxis, cameraPosition);
            return m;
        }

        /// <summary>Right-handed orthogonal projection.</summary>
        public static Matrix OrthoRH(float width, float height, float znearPlane, float zfarPlane)
        {
            Matrix m = Identity;
            m.M11 = 2f / width;
            m.M22 = 2f / height;
            m.M33 = 1f / (znearPlane - zfarPlane);
            m.M43 = znearPlane / (znearPlane - zfarPlane);
            return m;
        }

        /// <summary>The inverse, by cofactors; a singular matrix gives itself back unchanged.</summary>
        public static Matrix Invert(Matrix source)
        {
            float[] m = source._toArray(), inv = new float[16];
            inv[0] = m[5] * m[10] * m[15] - m[5] * m[11] * m[14] - m[9] * m[6] * m[15] + m[9] * m[7] * m[14] + m[13] * m[6] * m[11] - m[13] * m[7] * m[10];
            inv[4] = -m[4] * m[10] * m[15] + m[4] * m[11] * m[14] + m[8] * m[6] * m[15] - m[8] * m[7] * m[14] - m[12] * m[6] * m[11] + m[12] * m[7] * m[10];
            inv[8] = m[4] * m[9] * m[15] - m[4] * m[11] * m[13] - m[8] * m[5] * m[15] + m[8] * m[7] * m[13] + m[12] * m[5] * m[11] - m[12] * m[7] * m[9];
            inv[12] = -m[4] * m[9] * m[14] + m[4] * m[10] * m[13] + m[8] * m[5] * m[14] - m[8] * m[6] * m[13] - m[12] * m[5] * m[10] + m[12] * m[6] * m[9];
            inv[1] = -m[1] * m[10] * m[15] + m[1] * m[11] * m[14] + m[9] * m[2] * m[15] - m[9] * m[3] * m[14] - m[13] * m[2] * m[11] + m[13] * m[3] * m[10];
            inv[5] = m[0] * m[10] * m[15] - m[0] * m[11] * m[14] - m[8] * m[2] * m[15] + m[8] * m[3] * m[14] + m[12] * m[2] * m[11] - m[12] * m[3] * m[10];
            inv[9] = -m[0] * m[9] * m[15] + m[0] * m[11] * m[13] + m[8] * m[1] * m[15] - m[8] * m[3] * m[13] - m[12] * m[1] * m[11] + m[12] * m[3] * m[9];
            inv[13] = m[0] * m[9] * m[14] - m[0] * m[10] * m[13] - m[8] * m[1] * m[14] + m[8] * m[2] * m[13] + m[12] * m[1] * m[10] - m[12] * m[2] * m[9];
            inv[2] = m[1] * m[6] * m[15] - m[1] * m[7] * m[14] - m[5] * m[2] * m[15] + m[5] * m[3] * m[14] + m[13] * m[2] * m[7] - m[13] * m[3] * m[6];
            inv[6] = -m[0] * m[6] * m[15] + m[0] * m[7] * m[14] + m[4] * m[2] * m[15] - m[4] * m[3] * m[14] - m[12] * m[2] * m[7] + m[12] * m[3] * m[6];
            inv[10] = m[0] * m[5] * m[15] - m[0] * m[7] * m[13] - m[4] * m[1] * m[15] + m[4] * m[3] * m[13] + m[12] * m[1] * m[7] - m[12] * m[3] * m[5];
            inv[14] = -m[0] * m[5] * m[14] + m[0] * m[6] * m[13] + m[4] * m[1] * m[14] - m[4] * m[2] * m[13] - m[12] * m[1] * m[6] + m[12] * m[2] * m[5];
            inv[3] = -m[1] * m[6] * m[11] + m[1] * m[7] * m[10] + m[5] * m[2] * m[11] - m[5] * m[3] * m[10] - m[9] * m[2] * m[7] + m[9] * m[3] * m[6];
            inv[7] = m[0] * m[6] * m[11] - m[0] * m[7] * m[10] - m[4] * m[2] * m[11] + m[4] * m[3] * m[10] + m[8] * m[2] * m[7] - m[8] * m[3] * m[6];
            inv[11] = -m[0] * m[5] * m[11] + m[0] * m[7] * m[9] + m[4] * m[1] * m[11] - m[4] * m[3] * m[9] - m[8] * m[1] * m[7] + m[8] * m[3] * m[5];
            inv[15] = m[0] * m[5] * m[10] - m[0] * m[6] * m[9] - m[4] * m[1] * m[10] + m[4] * m[2] * m[9] + m[8] * m[1] * m[6] - m[8] * m[2] * m[5];
            float det = m[0] * inv[0] + m[1] * inv[4] + m[2] * inv[8] + m[3] * inv[12];
            if (det == 0f)
                return source;
            for (int i = 0; i < 16; i++)
                inv[i] /= det;
            return _fromArray(inv);
        }

        /// <summary>Transforms (x, y, z, 1) and divides by w, as D3DXVec3TransformCoord does.</summary>
        internal Vector3 TransformCoordinate(Vector3 v)
        {
            // The real library offers this transform only as the public static
            // Vector3.TransformCoordinate(source, matrix); here it is an internal member of Matrix
            // that only the stub's own Project and Unproject use.
            float x = v.X * M11 + v.Y * M21 + v.Z * M31 + M41;
            float y = v.X * M12 + v.Y * M22 + v.Z * M32 + M42;
            float z = v.X * M13 + v.Y * M23 + v.Z * M33 + M43;
            float w = v.X * M14 + v.Y * M24 + v.Z * M34 + M44;
            return w == 0f ? new Vector3(x, y, z) : new Vector3(x / w, y / w, z / w);
        }

        private float[] _toArray()
        {
            return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        private static Matrix _fromArray(float[] r)
        {
            Matrix m;
            m.M11 = r[0]; m.M12 = r[1]; m.M13 = r[2]; m.M14 = r[3];
            m.M21 = r[4]; m.M22 = r[5]; m.M23 = r[6]; m.M24 = r[7];
            m.M31 = r[8]; m.M32 = r[9]; m.M33 = r[10]; m.M34 = r[11];
            m.M41 = r[12]; m.M42 = r[13]; m.M43 = r[14]; m.M44 = r[15];
            return m;
        }
    }

    public struct Plane
    {
        public float A;
        public float B;
        public float C;
        public float D;

        /// <summary>Scales the plane so that its normal (A, B, C) has length one, in place.</summary>
        public void Normalize()
        {
            float length = (float)Math.Sqrt(A * A + B * B + C * C);
            if (length == 0f)
                return;
            A /= length;
            B /= length;
            C /= length;
            D /= length;
        }

        /// <summary>A*x + B*y + C*z + D: the signed distance of the point from a normalized plane.</summary>
        public float Dot(Vector3 v)
        {
            return A * v.X + B * v.Y + C * v.Z + D;
        }
    }
}
