// Stands in for DoozyUI 3 Nody (Doozy.Engine.Nody GraphController, .Models Graph/Node) and GameEventMessage.
// Plain stand-in: the graph assets are missing, so a controller's graph has one entry node without connections;
// SetActiveNodeById records the node; game events sent are recorded in GameEventMessage.SentEvents.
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
        /// <summary>The node the graph is at.</summary>
        public Node ActiveNode { get; private set; } = new Node("Start");

        /// <summary>The name of the node with that id: the stand-in graph knows no other nodes, so null.</summary>
        public string GetNodeNameFromNodeId(string nodeId)
        {
            return null;
        }

        /// <summary>Makes the node with that id the active one.</summary>
        public void SetActiveNodeById(string nodeId)
        {
            ActiveNode = new Node(nodeId);
        }
    }

    /// <summary>A graph node.</summary>
    public class Node
    {
        private readonly string id;

        internal Node(string id)
        {
            this.id = id;
        }

        /// <summary>Ids of the nodes its outputs connect to: none in the stand-in graph.</summary>
        public List<string> GetConnectedOutputNodesIds()
        {
            return new List<string>();
        }
    }
}
