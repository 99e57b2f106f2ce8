// Stands in for DoozyUI 3 Nody (Doozy.Engine.Nody GraphController, .Models Graph/Node) and GameEventMessage.
// Plain stand-in: the graph assets are missing, so a controller's graph has an entry node and the nodes the host adds
// (Graph.AddNode, what the graph asset held); every node connects to the added nodes; SetActiveNodeById makes the node
// active and runs its enter action; game events sent are recorded in GameEventMessage.SentEvents.
using System.Collections.Generic;
using Doozy.Engine.Nody.Models;

namespace Doozy.Engine
{
    /// <summary>Game events (in Doozy they drive the Nody graphs).</summary>
    public class GameEventMessage
    {
        /// <summary>Events sent so far, in order (stand-in record, not a Doozy member).</summary>
        public static readonly List<string> SentEvents = new List<string>();

        /// <summary>Sends a game event: records it.</summary>
        public static void SendEvent(string gameEvent)
        {
            SentEvents.Add(gameEvent);
        }
    }
}

namespace Doozy.Engine.Nody
{
    /// <summary>Runs a graph.</summary>
    public class GraphController
    {
        private static readonly Dictionary<string, GraphController> controllers = new Dictionary<string, GraphController>();

        /// <summary>The graph.</summary>
        public Graph Graph { get; } = new Graph();

        /// <summary>The controller of that name (made on first ask).</summary>
        public static GraphController Get(string controllerName)
        {
            if (!controllers.TryGetValue(controllerName, out GraphController controller))
            {
                controller = new GraphController();
                controllers[controllerName] = controller;
            }
            return controller;
        }
    }
}

namespace Doozy.Engine.Nody.Models
{
    /// <summary>A node graph.</summary>
    public class Graph
    {
        private readonly List<Node> nodes = new List<Node>();

        /// <summary>The node the graph is at.</summary>
        public Node ActiveNode { get; private set; }

        public Graph()
        {
            ActiveNode = new Node(this, "Start", null);
        }

        /// <summary>Host/stand-in API (not Doozy's): adds a node named so (its id too); entering it runs onEnter.</summary>
        public void AddNode(string name, System.Action onEnter)
        {
            nodes.Add(new Node(this, name, onEnter));
        }

        /// <summary>The name of the node with that id, or null.</summary>
        public string GetNodeNameFromNodeId(string nodeId)
        {
            Node node = nodes.Find(n => n.id == nodeId);
            return node == null ? null : node.id;
        }

        /// <summary>Makes the node with that id the active one and runs its enter action.</summary>
        public void SetActiveNodeById(string nodeId)
        {
            ActiveNode = nodes.Find(n => n.id == nodeId) ?? new Node(this, nodeId, null);
            ActiveNode.onEnter?.Invoke();
        }

        internal List<string> NodeIds()
        {
            return nodes.ConvertAll(n => n.id);
        }
    }

    /// <summary>A graph node.</summary>
    public class Node
    {
        private readonly Graph graph;
        internal readonly string id;
        internal readonly System.Action onEnter;

        internal Node(Graph graph, string id, System.Action onEnter)
        {
            this.graph = graph;
            this.id = id;
            this.onEnter = onEnter;
        }

        /// <summary>Ids of the nodes its outputs connect to: the nodes the host added.</summary>
        public List<string> GetConnectedOutputNodesIds()
        {
            return graph.NodeIds();
        }
    }
}
