/*
 * Keeps a 2D camera's position, rotation and zoom and builds the view matrix used for drawing from
 * them. get_transformation recomputes the matrix from the current values on each call and also
 * keeps it in _transform.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BoxRush.Classes.GameInterface
{
    class Camera
    {
        protected float _zoom;
        public Matrix _transform;
        public Vector2 _pos;
        protected float _rotation;

        public Camera()
        {
            _zoom = 1.0f;
            _rotation = 0.0f;
            _pos=Vector2.Zero;   
        }

        public float Zoom
        {
            get { return _zoom; }
            set { _zoom = value; if (_zoom < 0.1f) _zoom = 0.1f; }
        }

        public float Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }
        public void Move(Vector2 amount)
        {
            _pos += amount;
        }

        public Vector2 Pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        public Matrix get_transformation(GraphicsDevice graphicsDevice)
        {
            // Translating by -_pos first, then rotating and scaling, then shifting by half the
            // viewport puts _pos at the screen centre. For example, on an 800x480 viewport _pos is
            // drawn at (400,240).
            _transform = Matrix.CreateTranslation(new Vector3(-_pos.X, -_pos.Y, 0)) *
                        Matrix.CreateRotationZ(Rotation) *
                        Matrix.CreateScale(new Vector3(Zoom, Zoom, 0)) *
                        Matrix.CreateTranslation(new Vector3(graphicsDevice.Viewport.Width * 0.5f, graphicsDevice.Viewport.Height * 0.5f, 0));
            return _transform;
        }
    }
}
