/*
 * Models one edge of a graph and writes it as a GraphML edge element carrying a polyline, a label
 * and an arrow at the target end. An edge keeps a text id, formed by prefixing "e" to the number,
 * next to that number. Source and target are node id strings placed in the output as given. The
 * constructors set the ids, ends and text, while colors and label placement keep their defaults
 * unless set before ToRawString is called.
 */
using System;
using System.Security;
using System.Text;
using System.Xml;

namespace cn5apinet.GraphML
{
    public class GraphMLEdge
    {
        private string _EdgeID = "";

        public string EdgeID
        {
            get { return _EdgeID; }
            set { _EdgeID = value; }
        }

        private int _EdgeIDi = 0;

        public int EdgeIDi
        {
            get { return _EdgeIDi; }
            set { _EdgeIDi = value; }
        }


        private modelPosition _Position = modelPosition.thead;

        public modelPosition Position
        {
            get { return _Position; }
            set { _Position = value; }
        }


        private preferredPlacement _Placement = preferredPlacement.target;

        public preferredPlacement Placement
        {
            get { return _Placement; }
            set { _Placement = value; }
        }

        
        /// <summary>
        /// Written into the line style color attribute as is, so it must already be a valid
        /// attribute value such as "#FF0000".
        /// </summary>
        private string _Color = "#000000";

        public string Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        private string _textColor = "#000000";

        public string textColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        private string _Text = "";

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        private string _SourceNodeID = "";

        public string SourceNodeID
        {
            get { return _SourceNodeID; }
            set { _SourceNodeID = value; }
        }

        private string _TargetNodeID = "";

        public string TargetNodeID
        {
            get { return _TargetNodeID; }
            set { _TargetNodeID = value; }
        }

        public GraphMLEdge()
        {
        }

        /// <summary>
        /// The string id becomes both forms: "7" gives EdgeID "e7" and EdgeIDi 7; Convert.ToInt16
        /// throws for text that is not a number or lies outside -32768 to 32767.
        /// </summary>
        public GraphMLEdge(string edgeID, string sourcenodeID, string targetnodeID, string text)
        {
            this.EdgeID = "e" + edgeID;
            this.EdgeIDi = Convert.ToInt16(edgeID);
            this.SourceNodeID = sourcenodeID;
            this.TargetNodeID = targetnodeID;
            this.Text = text;
        }

        /// <summary>
        /// Gives the same result as the string constructor, for example 12 gives "e12", but accepts
        /// any int.
        /// </summary>
        public GraphMLEdge(int edgeIDi, string sourcenodeID, string targetnodeID, string text)
        {
            this.EdgeID = "e" + Convert.ToString(edgeIDi);
            this.EdgeIDi = edgeIDi;
            this.SourceNodeID = sourcenodeID;
            this.TargetNodeID = targetnodeID;
            this.Text = text;
        }

        /// <summary>
        /// Builds the edge as a text fragment with WriteRaw, so Color and the node ids are emitted
        /// without XML escaping (Text is escaped) and the writer's Indent setting has no effect on
        /// the layout.
        /// </summary>
        public string ToRawString()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xws = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            XmlWriter writer = XmlWriter.Create(sb, xws);
            writer.WriteRaw("\r\n\t<edge id=\"" + this.EdgeID + "\" source=\"" + this.SourceNodeID + "\" target=\"" + this.TargetNodeID + "\">\r\n\t\t<data key=\"d10\">");
            writer.WriteRaw("<y:PolyLineEdge><y:Path sx=\"0.0\" sy=\"0.0\" tx=\"0.0\" ty=\"0.0\"/>");
            writer.WriteRaw("<y:LineStyle color=\"" + this.Color + "\" type=\"line\" width=\"1.0\"/>");
            writer.WriteRaw("<y:Arrows source=\"none\" target=\"standard\"/>");
            // The label's position and placement attributes come from the ToString results of
            // Position and Placement; its size and offsets are fixed numbers.
            writer.WriteRaw("<y:EdgeLabel alignment=\"center\" distance=\"2.0\" fontFamily=\"Dialog\" fontSize=\"12\" fontStyle=\"plain\" hasBackgroundColor=\"false\" hasLineColor=\"false\" height=\"18.701171875\" modelName=\"six_pos\" modelPosition=\"" + this.Position.ToString() + "\" preferredPlacement=\"" + this.Placement.ToString() + "\" ratio=\"0.5\" textColor=\"" + this.textColor + "\" visible=\"true\" width=\"43.333984375\" x=\"2.0\" y=\"1.3994140625\">" + SecurityElement.Escape(this.Text));
            writer.WriteRaw("</y:EdgeLabel>");
            writer.WriteRaw("<y:BendStyle smoothed=\"false\"/></y:PolyLineEdge></data></edge>");

            // Flush moves what the writer buffered into sb; reading sb before it could return a
            // shorter string.
            writer.Flush();

            return sb.ToString();
        }

    }
}
