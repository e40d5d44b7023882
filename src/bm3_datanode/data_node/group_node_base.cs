/*
 * Keeps an ordered child list mirrored into ResIdeNode's children, so add, insert, remove and
 * clear update both in step. Position, hit-test, drag and traversal calls cascade through the
 * children, and this node's own NodeBase step is skipped when IsAbstract is true. Children are
 * also laid out in a centered row at a fixed y offset, each sized by its hierarchy rectangle.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fenvarex.Dnml;
using Fenvarex.Bm3.SdkAdapter;

namespace Fenvarex.Bm3.Datanode {
  [Serializable]
  public class GroupNodeBase : NodeBase {
    // 型定義
    public delegate void LocalPositionDelegate(NodeBase node,
      vector3d local_pos);

    // メンバー
    private List<NodeBase> child_list_ = new List<NodeBase>();

    // プロパティー
    public List<NodeBase> ChildList {get{return child_list_;}
      // Swapping the list leaves ResIdeNode's children untouched; SetParentHierarchy rebuilds them
      // from the new list.
      set {child_list_ = value;}}
    public override int ChildCount {get{return child_list_.Count;}}

    // コンストラクター
    public GroupNodeBase() {
    }

    // メソッド
    public override void SetParentHierarchy(GroupNodeBase parent) {
      base.SetParentHierarchy(parent);
      // Clears and re-adds ResIdeNode's children in list order so the mirror matches child_list_
      // even after the list was replaced, re-parenting each child recursively on the way.
      ResIdeNode.ClearChild();
      foreach(NodeBase node in child_list_) {
        node.SetParentHierarchy(this);
        ResIdeNode.AddChild(node.ResIdeNode);
      }
    }

    public override void Dispose() {
      foreach(NodeBase node in child_list_)
        node.Dispose();
      child_list_ = null;
      base.Dispose();
    }

    public void Clear() {
      child_list_.Clear();
      ResIdeNode.ClearChild();
    }

    public NodeBase Add(NodeBase child) {
      return Insert(child, child_list_.Count);
    }

    public NodeBase Insert(NodeBase child, int index) {
      // The list and ResIdeNode take the same index, which keeps them in the same order; the
      // global position is recomputed last, once the child has its parent.
      child_list_.Insert(index, child);
      child.SetParentHierarchy(this);
      ResIdeNode.InsertChild(index, child.ResIdeNode);
      child.MakeGlobalPosition();
      return child;
    }

    public void Remove(NodeBase child) {
      // Both removals use child.Index, so ResIdeNode and the list must still agree on order. The
      // child is then unparented and its global position recomputed with Parent null.
      ResIdeNode.RemoveChild(child.Index);
      child_list_.RemoveAt(child.Index);
      child.Parent = null;
      child.MakeGlobalPosition();
    }

    public int ChildIndex(NodeBase child) {
      return child_list_.IndexOf(child);
    }

    public override void MakeGlobalPosition() {
      if(IsAbstract == false) {
        base.MakeGlobalPosition();
      }
      foreach(NodeBase node in child_list_)
        node.MakeGlobalPosition();
    }

    public override NodeBase GetNode(vector3d position) {
      // 子ノード
      for(int i = child_list_.Count - 1; i >= 0; i--) {
        // Children are tested last to first and the first hit is returned, so later siblings win
        // over earlier ones and any child wins over this node.
        NodeBase node = child_list_[i].GetNode(position);
        if(node != null)
          return node;
      }

      // 自分
      if(IsAbstract == false)
        return base.GetNode(position);

      return null;
    }

    public override void ForwardTraverseNode(
      NodeBase.PredicateDelegate predicate,
      NodeBase.IsTraverseChildNodeDelegate is_traverse_child_node,
      NodeBase.PredicateDelegate timing_a,
      NodeBase.PredicateDelegate timing_b,
      NodeBase.PredicateDelegate timing_c) {
      // 自分
      if(timing_a != null)
        timing_a(this);
      // Forward order is timing_a, this node's own visit, timing_b, the children first to last if
      // is_traverse_child_node allows, then timing_c. The timing callbacks still run when
      // IsAbstract skips the own visit.
      if(IsAbstract == false)
        base.ForwardTraverseNode(predicate, is_traverse_child_node,
          timing_a, timing_b, timing_c);
      if(timing_b != null)
        timing_b(this);

      // 子ノード
      if(is_traverse_child_node == null || is_traverse_child_node(this)) {
        foreach(NodeBase node in child_list_)
          node.ForwardTraverseNode(predicate, is_traverse_child_node,
            timing_a, timing_b, timing_c);
      }
      if(timing_c != null)
        timing_c(this);
    }

    public override void ReverseTraverseNode(
      NodeBase.PredicateDelegate predicate,
      NodeBase.IsTraverseChildNodeDelegate is_traverse_child_node,
      NodeBase.PredicateDelegate timing_a,
      NodeBase.PredicateDelegate timing_b,
      NodeBase.PredicateDelegate timing_c) {
      // 自分
      if(timing_a != null)
        timing_a(this);
      // 子ノード
      if(is_traverse_child_node == null || is_traverse_child_node(this)) {
        // Reverse order is timing_a, the children last to first, timing_b, then this node's own
        // visit and timing_c, so children are handled before their parent.
        for(int i = child_list_.Count - 1 ; i >= 0; i--)
          child_list_[i].ReverseTraverseNode(predicate, is_traverse_child_node,
            timing_a, timing_b, timing_c);
      }
      if(timing_b != null)
        timing_b(this);
      // 自分
      if(IsAbstract == false)
        base.ReverseTraverseNode(predicate, is_traverse_child_node,
          timing_a, timing_b, timing_c);
      if(timing_c != null)
        timing_c(this);
    }

    public override void BeginDragMove() {
      if(IsAbstract == false)
        base.BeginDragMove();
      foreach(NodeBase node in child_list_)
        node.BeginDragMove();
    }

    public override void DragMove(vector3d diff) {
      if(IsAbstract == false)
        base.DragMove(diff);
      foreach(NodeBase node in child_list_)
        node.DragMove(diff);
    }

    public vector3d MakeNextSiblingLocalPosition() {
      // With no children the first child sits at x 0 and y offset Height*2 + IntervalLengthY.
      if(ChildCount == 0)
        return new vector3d(0, NodeBase.Height * 2 + NodeBase.IntervalLengthY, 0, 1);
      else
        return MakeNextChildLocalPosition();
    }

    public vector3d MakeNextChildLocalPosition() {
      float max_x = -100000;
      {
        List<NodeBase> node_list = new List<NodeBase>();
        ForwardTraverseNode(delegate(NodeBase node) {
          node_list.Add(node);
        });
        foreach(NodeBase node in node_list)
          max_x = Math.Max(max_x, node.GlobalPosition.x_);
      }
      // Takes the largest global x among the nodes the single-delegate traversal collected and
      // adds Width*2 + IntervalLengthX, made local by subtracting this node's x; for example Width
      // 10, IntervalLengthX 4, max_x 50 and own x 20 give 24 + 50 - 20 = 54.
      return new vector3d(NodeBase.Width * 2 + NodeBase.IntervalLengthX +
        max_x - GlobalPosition.x_ , NodeBase.Height * 2 + NodeBase.IntervalLengthY, 0, 1);
    }

    public override Rectangle HierarchyRectangle() {
      Rectangle rc = new Rectangle();
      // Width and Height act as half-extents: the own box spans GlobalPosition plus or minus Width
      // + IntervalLengthX/2 in x, and likewise in y.
      rc.MinX = GlobalPosition.x_ - NodeBase.Width -
        NodeBase.IntervalLengthX * 0.5f;
      rc.MaxX = GlobalPosition.x_ + NodeBase.Width +
        NodeBase.IntervalLengthX * 0.5f;
      rc.MinY = GlobalPosition.y_ - NodeBase.Height -
        NodeBase.IntervalLengthY * 0.5f;
      rc.MaxY = GlobalPosition.y_ + NodeBase.Height +
        NodeBase.IntervalLengthY * 0.5f;
      if(IsExpand == true) {
        foreach(NodeBase child in child_list_) {
          Rectangle child_rc = child.HierarchyRectangle();
          rc.MinX = Math.Min(rc.MinX, child_rc.MinX);
          rc.MaxX = Math.Max(rc.MaxX, child_rc.MaxX);
          rc.MinY = Math.Min(rc.MinY, child_rc.MinY);
          rc.MaxY = Math.Max(rc.MaxY, child_rc.MaxY);
        }
      }
      return rc;
    }

    public void DispositionChild() {
      DispositionChild(delegate(NodeBase
        node, vector3d local_pos) {
        node.LocalPosition = local_pos;
      });
    }

    public void DispositionChild(LocalPositionDelegate lpd) {
      // Nested groups are laid out first through the parameterless overload, so they always get
      // LocalPosition set directly whatever lpd does; their hierarchy widths are measured
      // afterwards.
      foreach(NodeBase node in child_list_) {
        if(node is GroupNodeBase) {
          (node as GroupNodeBase).DispositionChild();
        }
      }
      float[] width_array = new float[child_list_.Count];
      float total_width = 0;
      int idx = 0;
      {
        foreach(NodeBase node in child_list_) {
          Rectangle rc = node.HierarchyRectangle();
          width_array[idx] = rc.MaxX - rc.MinX;
          total_width += width_array[idx];
          idx++;
        }
      }
      total_width = total_width * -0.5f;
      idx = 0;
      {
        foreach(NodeBase node in child_list_) {
          float width = width_array[idx];
          // Starting the cursor at minus half the total width centers the row. The Width and
          // IntervalLengthX terms cancel, leaving cursor + width/2, so widths 20 and 40 give total
          // 60, cursor -30 and x -20, then cursor -10 and x 10.
          lpd(node, new vector3d(total_width + NodeBase.Width +
            NodeBase.IntervalLengthX * 0.5f + width * 0.5f -
            (NodeBase.Width + NodeBase.IntervalLengthX * 0.5f),
            NodeBase.Height * 2 + NodeBase.IntervalLengthY, 0, 1));
          total_width += width;
          idx++;
        }
      }
    }
  } // class GroupNodeBase:
} // namespace Fenvarex.Bm3.Datanode
