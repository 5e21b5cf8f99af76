/*
 * Checks that MyWindow builds a Viewport3D scene with a perspective camera aimed at the origin and
 * a single visual holding a light, a one-triangle mesh and a mesh shaped like a default Sphere.
 * The checks run on a separate STA thread. Any exception there is stored and rethrown on the test
 * thread after Join, so xUnit reports it as an ordinary test failure.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Xunit;

namespace Sample.Tests
{
    public class MyWindowTests
    {
        [Fact]
        public void WindowShowsTheSceneThroughACameraAimedAtTheOrigin()
        {
            Exception failure=null;
            // A WPF window must be made on a single-threaded apartment thread.
            Thread thread=new Thread(() =>
            {
                try
                {
                    MyWindow window=new MyWindow();
                    Assert.Equal("3D Window",window.Title);
                    Viewport3D viewport3d=Assert.IsType<Viewport3D>(window.Content);

                    PerspectiveCamera camera=Assert.IsType<PerspectiveCamera>(viewport3d.Camera);
                    Vector3D toOrigin=new Point3D(0,0,0)-camera.Position;
                    // A zero cross product, to nine decimal places, means the look direction is
                    // parallel to the camera-to-origin line: position (0,0,5) with look (0,0,-1)
                    // gives toOrigin (0,0,-5) and a cross product of 0.
                    Assert.Equal(0,Vector3D.CrossProduct(camera.LookDirection,toOrigin).Length,9);
                    // Being parallel still allows aiming away from the origin, so a positive dot
                    // product is also required: in the example, 5.
                    Assert.True(Vector3D.DotProduct(camera.LookDirection,toOrigin)>0);

                    ModelVisual3D visual=Assert.IsType<ModelVisual3D>(Assert.Single(viewport3d.Children));
                    Model3DGroup group=Assert.IsType<Model3DGroup>(visual.Content);
                    Assert.Equal(3,group.Children.Count);
                    Assert.IsType<DirectionalLight>(group.Children[0]);
                    GeometryModel3D triangle=Assert.IsType<GeometryModel3D>(group.Children[1]);
                    Assert.Equal(3,((MeshGeometry3D)triangle.Geometry).TriangleIndices.Count);
                    GeometryModel3D sphere=Assert.IsType<GeometryModel3D>(group.Children[2]);
                    // Comparing against a fresh default Sphere keeps this check valid if the
                    // sphere's defaults change.
                    Assert.Equal(new Sphere().Model.Geometry.Bounds,sphere.Geometry.Bounds);
                }
                catch(Exception exception)
                {
                    failure=exception;
                }
            });
            // The apartment state has to be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Join has already finished here, so the exception stored on the worker thread can be
            // read.
            if(failure!=null)
                throw new Exception("The window check failed on its STA thread.",failure);
        }
    }
}
