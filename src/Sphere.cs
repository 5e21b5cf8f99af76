/*
 * Builds a UV sphere mesh centered at the origin, with its poles on the Y axis, and hands it out
 * wrapped with a diffuse material. The band-count and radius setters only store their values and
 * raise a dirty flag. The Model getter rebuilds the mesh through CreateMesh when that flag is set,
 * then wraps the current mesh and material in a new GeometryModel3D on every call. Setting Brush
 * replaces the material without a rebuild, so it reaches only models fetched afterwards.
 */
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Sample
{
    public class Sphere
    {
        private int latitude;
        private int longitude;
        private double radius;
        /// <summary>
        /// Dirty flag read and cleared by the Model getter; it starts true so the first Model call
        /// builds the mesh.
        /// </summary>
        private bool meshChanged;
        private MeshGeometry3D mesh;
        private Material material;

        public Sphere()
        {
            latitude=24;
            longitude=48;
            radius=1;
            meshChanged=true;
            material=new DiffuseMaterial(new SolidColorBrush(Colors.Red));
        }

        public int Latitude
        {
            set
            {
                latitude=value;
                meshChanged=true;
            }
        }
        public int Longitude
        {
            set
            {
                longitude=value;
                meshChanged=true;
            }
        }
        public double Radius
        {
            set
            {
                radius=value;
                meshChanged=true;
            }
        }
        public Brush Brush
        {
            set
            {
                material=new DiffuseMaterial(value);
            }
        }
        public GeometryModel3D Model
        {
            get
            {
                // Each rebuild makes a new MeshGeometry3D object, so models returned earlier keep
                // their old geometry.
                if(meshChanged)
                {
                    CreateMesh();
                    meshChanged=false;
                }

                return new GeometryModel3D(mesh,material);
            }
        }

        /// <summary>
        /// Each band quad gets its own four vertices. With the defaults of 24 by 48 bands that is
        /// 1152 quads and 4608 vertices; the int index counts any number of them.
        /// </summary>
        private void CreateMesh()
        {
            mesh=new MeshGeometry3D();

            double latitudeAngle, longitudeAngle;
            double latitudeIncrement, longitudeIncrement;

            // The polar angle runs from PI (bottom pole, y = -radius) down to 0 (top pole), one
            // increment per band. With latitude 0 the increment is infinite, but the loop never
            // runs, leaving an empty mesh.
            latitudeAngle=System.Math.PI;
            latitudeIncrement=System.Math.PI/latitude;

            longitudeAngle=0;
            longitudeIncrement=2*System.Math.PI/longitude;

            int index=0;
            Point3D zeroPoint=new Point3D(0,0,0);

            for(int iLat=0; iLat<latitude; iLat++)
            {
                double latitude0=(double)iLat/latitude;
                double r0=radius*System.Math.Sin(latitudeAngle);
                double z0=radius*System.Math.Cos(latitudeAngle);

                // Snapping the last step to exactly 0 keeps rounding drift from leaving the top
                // ring short of the pole.
                if(iLat==latitude-1)
                    latitudeAngle=0;
                else    
                    latitudeAngle-=latitudeIncrement;

                double latitude1=((double)iLat+1)/latitude;
                double r1=radius*System.Math.Sin(latitudeAngle);
                double z1=radius*System.Math.Cos(latitudeAngle);

                longitudeAngle=System.Math.PI;
                for(int iLong=0; iLong<longitude; iLong++)
                {
                    double longitude0=(double)iLong/longitude;
                    double x00=r0*System.Math.Cos(longitudeAngle);
                    double x10=r1*System.Math.Cos(longitudeAngle);
                    double y00=r0*System.Math.Sin(longitudeAngle);
                    double y10=r1*System.Math.Sin(longitudeAngle);

                    // The sweep starts at PI, and the last step snaps back to PI, so the final
                    // column reuses the exact coordinates of the first and the seam closes without
                    // a gap.
                    if(iLong==longitude-1)
                        longitudeAngle=System.Math.PI;
                    else    
                        longitudeAngle-=longitudeIncrement;

                    double longitude1=((double)iLong+1)/longitude;
                    double x01=r0*System.Math.Cos(longitudeAngle);
                    double x11=r1*System.Math.Cos(longitudeAngle);
                    double y01=r0*System.Math.Sin(longitudeAngle);
                    double y11=r1*System.Math.Sin(longitudeAngle);

                    // The cosine of the polar angle becomes the Y coordinate, which puts the poles
                    // on Y. In these point names the first digit picks the longitude edge and the
                    // second the latitude edge, the reverse of the x and y names above.
                    Point3D point00=new Point3D(x00,z0,y00);
                    Point3D point01=new Point3D(x10,z1,y10);
                    Point3D point10=new Point3D(x01,z0,y01);
                    Point3D point11=new Point3D(x11,z1,y11);

                    // Each normal is the vector from the center to the vertex, so it points
                    // outward and its length equals the radius.
                    Vector3D normal00=point00-zeroPoint;
                    Vector3D normal01=point01-zeroPoint;
                    Vector3D normal10=point10-zeroPoint;
                    Vector3D normal11=point11-zeroPoint;

                    // Texture coordinates are reversed in Verticle direction
                    Point tex00=new Point(longitude0, 1-latitude0);
                    Point tex01=new Point(longitude0, 1-latitude1);
                    Point tex10=new Point(longitude1, 1-latitude0);
                    Point tex11=new Point(longitude1, 1-latitude1);


                    mesh.Positions.Add(point00);
                    mesh.Positions.Add(point10);
                    mesh.Positions.Add(point01);
                    mesh.Positions.Add(point11);
                    mesh.Normals.Add(normal00);
                    mesh.Normals.Add(normal10);
                    mesh.Normals.Add(normal01);
                    mesh.Normals.Add(normal11);
                    mesh.TextureCoordinates.Add(tex00);
                    mesh.TextureCoordinates.Add(tex10);
                    mesh.TextureCoordinates.Add(tex01);
                    mesh.TextureCoordinates.Add(tex11);
                    // The quad's four vertices sit at index through index+3 in the order 00, 10,
                    // 01, 11. With index 0 this emits 0,1,2 then 3,2,1 and leaves index at 4. The
                    // two triangles share the 10 to 01 diagonal, crossed in opposite directions,
                    // so they wind the same way.
                    mesh.TriangleIndices.Add(index++);
                    mesh.TriangleIndices.Add(index++);
                    mesh.TriangleIndices.Add(index++);
                    mesh.TriangleIndices.Add(index--);
                    mesh.TriangleIndices.Add(index--);
                    mesh.TriangleIndices.Add(index++);
                    index+=2;
                }
            }
        }
    }
}
