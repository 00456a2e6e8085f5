/*
 * Models one graph node and writes it as a GraphML node element holding a shape with geometry,
 * fill, border, label and shape type. Its id is a number prefixed with "n", kept in both text and
 * numeric form, and GraphML edges point at that text id through their source and target. Output is
 * assembled with raw writes, so line breaks and tabs are exactly those in the strings.
 */
using System;
using System.Globalization;
using System.Security;
using System.Text;
using System.Xml;

namespace cn5apinet.GraphML
{
    public class GraphMLNode
    {
        private string _NodeID = "";

        public string NodeID
        {
            get { return _NodeID; }
            set { _NodeID = value; }
        }

        private int _NodeIDi = 0;

        public int NodeIDi
        {
            get { return _NodeIDi; }
            set { _NodeIDi = value; }
        }

        /// <summary>
        /// Null until a constructor with geometry or the setter supplies one; ToRawString reads its
        /// four values, so a node without Geometry throws there.
        /// </summary>
        private Geometry _Geometry = null;

        public Geometry Geometry
        {
            get { return _Geometry; }
            set { _Geometry = value; }
        }
        
        /// <summary>
        /// Placed unescaped into the fill color attribute, so it must be a ready attribute value.
        /// </summary>
        private string _FillColor = "#FFFFFF";

        public string FillColor
        {
            get { return _FillColor; }
            set { _FillColor = value; }
        }

        private string _Text = "";

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        private Shape _Shape = Shape.rectangle;

        public Shape Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }

        public GraphMLNode()
        {
        }

        /// <summary>
        /// "3" gives NodeID "n3" and NodeIDi 3; Convert.ToInt16 throws for non-numeric text or
        /// values outside -32768 to 32767.
        /// </summary>
        public GraphMLNode(string nodeID, Geometry geometry)
        {
            this.NodeID = "n" + nodeID;
            this.NodeIDi = Convert.ToInt16( nodeID);
            this.Geometry = geometry;
        }

        public GraphMLNode(int inodeID, Geometry geometry)
        {
            this.NodeID = "n" + Convert.ToString(inodeID);
            this.NodeIDi = inodeID;
            this.Geometry = geometry;
        }

        public string ToRawString()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xws = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            XmlWriter writer = XmlWriter.Create(sb, xws);

            // The id goes in unescaped; the element with data key d5 is written empty and key d6
            // holds the shape.
            writer.WriteRaw("\r\n\t<node id=\"" + this.NodeID + "\">" +
                                                "\r\n\t<data key=\"d5\"/>\r\n\t\t<data key=\"d6\">\r\n\t\t\t<y:ShapeNode>");

            // Written with the invariant culture, so 12.5 stays "12.5" whatever the current culture.
            writer.WriteRaw("\r\n\t\t\t<y:Geometry height=\"" + this.Geometry.height.ToString(CultureInfo.InvariantCulture)
                                                      + "\" width=\"" + this.Geometry.width.ToString(CultureInfo.InvariantCulture)
                                                      + "\" x=\"" + this.Geometry.x.ToString(CultureInfo.InvariantCulture)
                                                      + "\" y=\"" + this.Geometry.y.ToString(CultureInfo.InvariantCulture)
                                                      + "\"/>");

            writer.WriteRaw("\r\n\t\t\t<y:Fill color=\"" + this.FillColor + "\" transparent=\"false\"/>");
            writer.WriteRaw("\r\n\t\t\t<y:BorderStyle color=\"#000000\" type=\"line\" width=\"1.0\"/>");

            // Text is escaped, so characters such as '<' or '&' in a label stay text.
            writer.WriteRaw("\r\n\t\t\t<y:NodeLabel alignment=\"center\" autoSizePolicy=\"content\" fontFamily=\"Dialog\" fontSize=\"12\" fontStyle=\"plain\" hasBackgroundColor=\"false\" hasLineColor=\"false\" height=\"18.701171875\" modelName=\"internal\" modelPosition=\"c\" textColor=\"#000000\" visible=\"true\" width=\"10.673828125\" x=\"29.6630859375\" y=\"20.6494140625\">" + SecurityElement.Escape(this.Text) + "</y:NodeLabel>");
            // The shape type attribute is the ToString result of Shape, rectangle by default.
            writer.WriteRaw("\r\n\t\t\t<y:Shape type=\"" + this.Shape.ToString() + "\"/>");
            writer.WriteRaw("\r\n\t\t\t</y:ShapeNode></data>" +
                            "\r\n\t</node>\r\n");
            // Flush is needed before sb is read, or buffered text could be missing from the
            // result.
            writer.Flush();

            return sb.ToString();
        }
    }
}
