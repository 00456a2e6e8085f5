/*
 * Writes nodes and edges to an XML file in the GraphML format. A GraphMLFile holds the target
 * path. Create opens a writer at that path and declares the root namespaces and a fixed set of
 * data keys with ids d0 to d10. It then writes a directed graph whose body is the raw text each
 * node and edge supplies, adds a resources block and closes the document. The enums hold fixed
 * sets of shape, model position and placement names.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace cn5apinet.GraphML
{
    #region GRAPHML

    public enum Shape
    {
        diamond, ellipse, hexagon, octagon, parallelogram, rectangle, rectangle3d, roundrectangle, trapezoid, trapezoid2, triangle
    }

    public enum modelPosition
    {
        head,
        shead,
        stail,
        tail,
        thead,
        ttail
    }

    public enum preferredPlacement
    {
        anywhere,
        center,
        center_left,
        center_right,
        target,
        target_left,
        target_right,
        source,
        source_left,
        source_right

    }

    /// <summary>
    /// Holds the output path; the default is an empty path, and with it Create writes nothing.
    /// </summary>
    public class GraphMLFile
    {
        private string _FullPathLocation = "";
        public String FullPathLocation
        {
            get { return _FullPathLocation; }
            set { _FullPathLocation = value; }
        }

        /// <summary>
        /// Leaves the path empty, so FullPathLocation must be set before Create will produce a
        /// file.
        /// </summary>
        public GraphMLFile()
        {
        }

        public GraphMLFile(String fullpathlocation)
        {
            FullPathLocation = fullpathlocation;
        }

        /// <summary>
        /// Writes the whole file in one pass and closes it, replacing any existing file at the
        /// path; all nodes are written before any edge, each in list order.
        /// </summary>
        public void Create(List<GraphMLNode> NodeList, List<GraphMLEdge> EdgeList, string ApplicationName)
        {
            // With no path set, the method returns without writing a file or reporting anything.
            if (FullPathLocation != "")
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                XmlWriter writer = XmlWriter.Create(FullPathLocation, settings);

                String CommentText;

                // add graphml element
                writer.LookupPrefix("http://graphml.graphdrawing.org/xmlns/graphml");
                // The root element is placed in the GraphML namespace, and the later declarations
                // are attached to it.
                writer.WriteStartElement("graphml", "http://graphml.graphdrawing.org/xmlns");

                // add comment to .graphml file: creator
                CommentText = "Created by " + ApplicationName + " for Java 2.8";
                // The namespace declarations and schema location must be written while the root
                // start tag is still open, so they come before the comment; writing the comment
                // first would close the tag, and attributes written after it would throw.
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "y", null, "http://www.yworks.com/xml/graphml");
                writer.WriteAttributeString("xsi", "schemaLocation", null, "http://graphml.graphdrawing.org/xmlns http://www.yworks.com/xml/schema/graphml/1.1/ygraphml.xsd");
                writer.WriteComment(CommentText);

                #region element key

                // add <key> elemen
                writer.WriteStartElement("key");
                // Each key declares an id that data elements refer to through their key attribute.
                // Below, d7 and d0 are used this way, so the ids must stay unique within the file.
                writer.WriteAttributeString("for", "graphml");
                writer.WriteAttributeString("id", "d0");
                writer.WriteAttributeString("yfiles.type", "resources");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("for", "port");
                writer.WriteAttributeString("id", "d1");
                writer.WriteAttributeString("yfiles.type", "portgraphics");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("for", "port");
                writer.WriteAttributeString("id", "d2");
                writer.WriteAttributeString("yfiles.type", "portgeometry");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("for", "port");
                writer.WriteAttributeString("id", "d3");
                writer.WriteAttributeString("yfiles.type", "portuserdata");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                // Keys d4, d5, d7, d8 and d9 declare named string attributes, while the other keys
                // carry only a type attribute.
                writer.WriteAttributeString("attr.name", "url");
                writer.WriteAttributeString("attr.type", "string");
                writer.WriteAttributeString("for", "node");
                writer.WriteAttributeString("id", "d4");
                writer.WriteEndElement();

                writer.WriteStartElement("key");
                writer.WriteAttributeString("attr.name", "description");
                writer.WriteAttributeString("attr.type", "string");
                writer.WriteAttributeString("for", "node");
                writer.WriteAttributeString("id", "d5");
                writer.WriteEndElement();   //<key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("for", "node");
                writer.WriteAttributeString("id", "d6");
                writer.WriteAttributeString("yfiles.type", "nodegraphics");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("attr.name", "Description");
                writer.WriteAttributeString("attr.type", "string");
                writer.WriteAttributeString("for", "graph");
                writer.WriteAttributeString("id", "d7");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("attr.name", "url");
                writer.WriteAttributeString("attr.type", "string");
                writer.WriteAttributeString("for", "edge");
                writer.WriteAttributeString("id", "d8");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("attr.name", "description");
                writer.WriteAttributeString("attr.type", "string");
                writer.WriteAttributeString("for", "edge");
                writer.WriteAttributeString("id", "d9");
                writer.WriteEndElement();//</key>

                writer.WriteStartElement("key");
                writer.WriteAttributeString("for", "edge");
                writer.WriteAttributeString("id", "d10");
                writer.WriteAttributeString("yfiles.type", "edgegraphics");
                writer.WriteEndElement();//</key>

                #endregion

                #region ELEMENT Name BEGIN
                writer.WriteStartElement("graph");
                // Edges default to directed, and the graph id is the fixed value G.
                writer.WriteAttributeString("edgedefault", "directed");
                writer.WriteAttributeString("id", "G");

                // close Description tag
                writer.WriteStartElement("data");
                // Writes an empty description element for the graph under key d7.
                writer.WriteAttributeString("key", "d7");
                writer.WriteEndElement(); //</data>


                ////////////////////////////////////////////////////////
                // add <node>/<data> element AND <edge>/<data> element
                foreach (GraphMLNode n in NodeList)
                {
                    // WriteRaw copies the text as it is, without escaping or well-formedness
                    // checks, so each node's string must already be valid markup for this
                    // position.
                    writer.WriteRaw(n.ToRawString());
                }

                foreach (GraphMLEdge e in EdgeList)
                {
                    // The raw text of each edge is likewise written unchecked, after every node.
                    writer.WriteRaw(e.ToRawString());
                }

                writer.WriteEndElement();//</graph>

                ////////////////////////////////////////////////////////
                // add <data> element for the Resource tag under <graph>
                writer.WriteStartElement("data");
                // The resources data is placed under the root after the graph is closed, and it
                // uses key d0, which is declared for graphml.
                writer.WriteAttributeString("key", "d0");
                // Writes an empty Resources element with the y prefix, which resolves through the
                // y namespace declared on the root element.
                writer.WriteElementString("y", "Resources", null, null);
                writer.WriteEndElement();//</data>
                #endregion ELEMENT Name END

                writer.WriteEndElement();//</graphml> 
                // Flush and then Close push the buffered output to the file and release it;
                // without them the file can be left incomplete.
                writer.Flush();
                writer.Close();
            }
        } // Create()


    }

    #endregion GraphML Utilities

}
