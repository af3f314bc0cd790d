/*
 * Implements a generic tree in which each node holds a value and an ordered list of child nodes,
 * and AddChild sets the new child's Parent to the node it was added to. FindByValue and IndexOf
 * search only direct children using Equals, while CountAllNodes and Traverse recurse through every
 * descendant.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FTP.Logic
{
    public class OwnTree<T>
    {
        private T data;
        private List<OwnTree<T>> children;

        public T Value
        {
            get { return data; }
            set { data = value; }
        }

        public int Count
        {
            get { return children.Count; }
        }

        public int CountAllNodes
        {
            get
            {
                // Counts descendants but not this node. For example, a node with two children, the
                // first of which has three leaf children, gives 2 + 3 + 0 = 5.
                int count = this.Count;

                foreach (var child in children)
                {
                    count += child.CountAllNodes;
                }
                return count;
            }
        }

        public OwnTree<T> Last
        {
            // Enumerable.Last throws InvalidOperationException when the node has no children.
            get { return children.Last(); }
        }

        public OwnTree<T> Parent { get; set; }

        public OwnTree(T data)
        {
            this.data = data;
            this.children = new List<OwnTree<T>>();
        }

        public OwnTree(T data, int childCapacity)
        {
            this.data = data;
            this.children = new List<OwnTree<T>>(childCapacity);
        }

        public void AddChild(T data)
        {
            var child = new OwnTree<T>(data);
            child.Parent = this;
            children.Add(child);
        }

        public OwnTree<T> GetChild(int index)
        {
            return children[index];
        }

        public OwnTree<T> FindByValue(T value)
        {
            foreach (var child in children)
            {
                // Only direct children are compared, and when values repeat the first match in
                // list order wins.
                if (child.data.Equals(value))
                    return child;
            }

            return null;
        }

        public int IndexOf(T value)
        {
            for (int i = 0; i < children.Count; i++)
                if (children[i].data.Equals(value))
                    return i;

            return -1;
        }

        /// <summary>
        /// Pre-order walk that starts at the node passed in, not at this instance. It calls visitor
        /// on that node's value before recursing into each child in order.
        /// </summary>
        public void Traverse(OwnTree<T> node, OwnTreeValueVisitor<T> visitor)
        {
            visitor(node.data);
            foreach (var child in node.children)
                Traverse(child, visitor);
        }
    }
}
