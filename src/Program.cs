/*
 * Opens a 400 by 400 white window whose whole content is a Viewport3D showing a red triangle and a
 * red sphere lit by one directional light. The constructor builds the camera, geometry and lights,
 * then connects the camera, a Model3DGroup and a ModelVisual3D to the viewport. Main creates the
 * Application, shows the window and runs the message loop.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Controls;

namespace Sample
{
    public class MyWindow:Window
    {
        public MyWindow()
        {
            this.Width = 400;
            this.Height=400;
            this.Title="3D Window";
            this.Background=new SolidColorBrush(Colors.White);
            Viewport3D viewport3d=new Viewport3D();

            // The camera sits 5 units out on +Z looking back at the origin. The radius 1 sphere at
            // the origin therefore spans distances 4 to 6, and the triangle at z=0 lies at 5, all
            // inside the 1 to 10 clipping range set below.
            PerspectiveCamera camera=new PerspectiveCamera(new Point3D(0,0,5),// Position
                                                            new Vector3D(0,0,-5), // LookDirection
                                                            new Vector3D(0,1,0), // Up Direction
                                                            45); // Field Of View
            camera.NearPlaneDistance=1;
            camera.FarPlaneDistance=10;

            MeshGeometry3D mesh3d=new MeshGeometry3D();
            mesh3d.Positions.Add(new Point3D(1,0,0));
            mesh3d.Positions.Add(new Point3D(1,1,0));
            mesh3d.Positions.Add(new Point3D(2,0,0));
            mesh3d.Normals.Add(new Vector3D(0,0,1));
            mesh3d.Normals.Add(new Vector3D(0,0,1));
            mesh3d.Normals.Add(new Vector3D(0,0,1));
            mesh3d.TextureCoordinates.Add(new Point(0,0));
            mesh3d.TextureCoordinates.Add(new Point(0,0));
            mesh3d.TextureCoordinates.Add(new Point(0,0));
            // The indices 1, 0, 2 visit (1,1), (1,0), (2,0), which runs counter-clockwise seen
            // from the camera on +Z, so the front face points at the viewer, matching the +Z
            // normals.
            mesh3d.TriangleIndices.Add(1);
            mesh3d.TriangleIndices.Add(0);
            mesh3d.TriangleIndices.Add(2);
            Model3D model=new GeometryModel3D(mesh3d,new DiffuseMaterial(new SolidColorBrush(Colors.Red)));

            Sphere sphere=new Sphere();

            // Light
            AmbientLight ambientLight=new AmbientLight(Colors.White);
            // The light travels along (-3,-4,-5). For the triangle's normal (0,0,1) the diffuse
            // factor is 5/sqrt(50), about 0.71, so the triangle shows a darker red than full
            // intensity.
            DirectionalLight directionalLight=new DirectionalLight(Colors.White,
                                                                    new Vector3D(-3,-4,-5));
            
            PointLight pointLight=new PointLight(Colors.White, new Point3D(3,4,5));
            pointLight.Range=100;
            pointLight.ConstantAttenuation=2;

            // Transforms
            Vector3D translate=new Vector3D(1,0,0);
            TranslateTransform3D translateTransform3D=new TranslateTransform3D(translate);
            Vector3D scale=new Vector3D(1.5,1.5,1.5);
            ScaleTransform3D scaleTransform3D=new ScaleTransform3D(scale);
            Vector3D rotate=new Vector3D(1,0,0);
            RotateTransform3D rotateTransform3D=new RotateTransform3D(new AxisAngleRotation3D(rotate,45));
      
            viewport3d.Camera=camera;
            Model3DGroup model3DGroup=new Model3DGroup();
            model3DGroup.Children=new Model3DCollection(new Model3D[] {directionalLight,model,sphere.Model});
            ModelVisual3D modelVisual3D=new ModelVisual3D();
            modelVisual3D.Content=model3DGroup;
            viewport3d.Children.Add(modelVisual3D);
            this.Content=viewport3d;
        }

        [STAThread]
        public static void Main()
        {
            // WPF needs Main marked STAThread and an Application created before windows. Run
            // starts the dispatcher loop and returns once the window closes.
            Application app=new Application();
            Window window=new MyWindow();
            window.Visibility=Visibility.Visible;
            app.Run();
        }
    }
}
