/*
 * Holds a node's box size and position, which the node serializer writes as height, width, x and y
 * attributes.
 */
namespace cn5apinet.GraphML
{
    public class Geometry
    {
        private double _height = 0.0;

        public double height
        {
            get { return _height; }
            set { _height = value; }
        }

        private double _width = 0.0;

        public double width
        {
            get { return _width; }
            set { _width = value; }
        }

        private double _x = 0.0;

        public double x
        {
            get { return _x; }
            set { _x = value; }
        }

        private double _y = 0.0;

        public double y
        {
            get { return _y; }
            set { _y = value; }
        }


        /// <summary>
        /// Arguments come in the order height, width, y, x, so y precedes x; Geometry(30, 60, 10,
        /// 20) gives x 20 and y 10.
        /// </summary>
        public Geometry(double fHeight, double fWidth, double fY, double fX)
        {
            this.height = fHeight;
            this.width = fWidth;
            this.y = fY;
            this.x = fX;
        }

    }
}
