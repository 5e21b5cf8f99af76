/*
 * Tests Sphere's generated mesh: its default vertex and index counts, outward triangle winding,
 * and indices that stay in range with many bands. It also checks which setters rebuild the
 * geometry. Setting Radius yields a new mesh while an earlier Model keeps its old one, and setting
 * Brush swaps only the material.
 */
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Xunit;

namespace Sample.Tests
{
    public class SphereTests
    {
        [Fact]
        public void DefaultSphereHasItsBandsAndFacesOutward()
        {
            MeshGeometry3D mesh=(MeshGeometry3D)new Sphere().Model.Geometry;
            // These counts hold only for the default settings and must change with them.
            Assert.Equal(4608,mesh.Positions.Count);
            Assert.Equal(6912,mesh.TriangleIndices.Count);
            for(int i=0; i<mesh.TriangleIndices.Count; i+=3)
            {
                Point3D a=mesh.Positions[mesh.TriangleIndices[i]];
                Point3D b=mesh.Positions[mesh.TriangleIndices[i+1]];
                Point3D c=mesh.Positions[mesh.TriangleIndices[i+2]];
                // Counter-clockwise seen from outside gives a front-face normal pointing away from
                // the centre; the triangles at the poles have none.
                Vector3D normal=Vector3D.CrossProduct(b-a,c-a);
                // The sphere is centred at the origin, so the sum of the three vertices points
                // from the centre through the triangle, which is the outward direction.
                Vector3D outward=(Vector3D)a+(Vector3D)b+(Vector3D)c;
                // The small negative tolerance lets zero normals and rounding pass.
                Assert.True(Vector3D.DotProduct(normal,outward)>=-1e-9,"triangle "+i/3+" faces inward");
            }
        }

        [Fact]
        public void OnlySizeAndDetailSettersRebuildTheMesh()
        {
            Sphere sphere=new Sphere();
            GeometryModel3D before=sphere.Model;
            sphere.Radius=2;
            GeometryModel3D after=sphere.Model;
            Assert.All(((MeshGeometry3D)after.Geometry).Positions,p => Assert.Equal(2,((Vector3D)p).Length,9));
            // The Model taken before the change still has radius-1 points, so setting Radius
            // builds new geometry instead of editing the old mesh.
            Assert.All(((MeshGeometry3D)before.Geometry).Positions,p => Assert.Equal(1,((Vector3D)p).Length,9));

            SolidColorBrush brush=new SolidColorBrush(Colors.Blue);
            sphere.Brush=brush;
            GeometryModel3D recoloured=sphere.Model;
            Assert.Same(brush,((DiffuseMaterial)recoloured.Material).Brush);
            // The geometry instance is unchanged, so setting Brush does not rebuild the mesh.
            Assert.Same(after.Geometry,recoloured.Geometry);
        }

        [Fact]
        public void ManyBandsKeepEveryIndexInsideTheMesh()
        {
            Sphere sphere=new Sphere();
            sphere.Latitude=100;
            sphere.Longitude=200;
            MeshGeometry3D mesh=(MeshGeometry3D)sphere.Model.Geometry;
            Assert.All(mesh.TriangleIndices,index => Assert.InRange(index,0,mesh.Positions.Count-1));
            // The highest index must reach the last position, so no vertex is left over past the
            // last one used.
            Assert.Equal(mesh.Positions.Count-1,mesh.TriangleIndices.Max());
        }
    }
}
