/*
 * Defines the base node of an effect-editing tree. Each node keeps its saved parameters in a
 * ResIdeNode plus extra view state, a parent link, selection and expansion flags, and a
 * grid-snapped local position. Setting Parent or LocalPosition rebuilds GlobalPosition by adding
 * the parent's current GlobalPosition, so a parent's global position must be correct before its
 * children are placed or moved. The same reflection over [UndoSubject] properties feeds undo
 * snapshots. XmlSerializer, given overrides that list every NodeBase type in the assembly, saves
 * and loads node trees, and the loader re-links the parent after deserializing. Hit testing, drag
 * moves, sequential naming and summary text all build on the global position and the per-node-kind
 * parameter attributes.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;

using Fenvarex.Bm3.General;
using Fenvarex.Bm3.SdkAdapter;

using vector3d = Fenvarex.Dnml.vector3d;
using color_rgba = Fenvarex.Dnml.color_rgba;

namespace Fenvarex.Bm3.Datanode
{
    /// <summary>
    /// Marked [Serializable]; Parent_ is excluded with [NonSerialized] so serializing a node does
    /// not climb back up into its ancestors.
    /// </summary>
    [Serializable]
    public class NodeBase : IDisposable
    {
        public NodeBase()
        {
        }

        #region 共通データ

        /// <summary>
        /// Width and Height act as half-extents: GetNode accepts points within ±Width and ±Height
        /// of GlobalPosition, so the hit area is 112 by 16 units.
        /// </summary>
        public static float Width   { get { return 56.0f; } }
        public static float Height  { get { return 8.0f; } }
        public static float IntervalLengthX { get { return 16.0f; } }
        /// <summary>
        /// Evaluates to 8 * 2 * 1 = 16, the vertical gap used by the LocalPosition clamp and by
        /// HierarchyRectangle.
        /// </summary>
        public static float IntervalLengthY { get { return NodeBase.Height * 2.0f * 1.0f; } }
        /// <summary>
        /// Grid step used by AlignPosition; all dragged positions snap to multiples of 8.
        /// </summary>
        static int PositionAlign { get { return 8; } }

        /// <summary>
        /// The base returns false; IsDisconnectFromParent asks the parent for this value to decide
        /// whether the y clamp applies.
        /// </summary>
        public virtual bool IsAbstract { get { return false; } }
        public virtual string IconName { get { return null; } }
        [XmlIgnore]
        public virtual bool InsideSelectBox { get; set; }

        /// <summary>
        /// The default is the runtime type name; IsUseTexture and GetPropertySummry test it against
        /// DataNodeParameterAttribute.IsContains to see which ResIdeNode properties belong to this
        /// kind of node.
        /// </summary>
        public virtual string DataNodeParameterString
        {
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// Both fields start with fresh instances, so the Name, Color and IsExpanded proxies have
        /// an object to read before anything is assigned.
        /// </summary>
        private ResIdeNode ResIdeNode_ = new ResIdeNode();
        private ResIdeNodeAdditionParam ResIdeNodeAdditionParam_ = new ResIdeNodeAdditionParam();

        // ツリーデータの情報
        [UndoSubject]
        public ResIdeNode ResIdeNode
        {
            get { return this.ResIdeNode_; }
            set { this.ResIdeNode_ = value; }
        }

        /// <summary>
        /// Holds view-side extras such as IsExpanded; undo snapshots deep-copy it like ResIdeNode.
        /// </summary>
        [UndoSubject]
        public ResIdeNodeAdditionParam ResIdeNodeAdditionParam
        {
            get { return this.ResIdeNodeAdditionParam_; }
            set { this.ResIdeNodeAdditionParam_ = value; }
        }

        /// <summary>
        /// Proxy into ResIdeNode; [XmlIgnore] keeps the name from being written twice, since
        /// ResIdeNode itself is serialized.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            set { this.ResIdeNode.Basic_Meta_Name = value; }
            get { return this.ResIdeNode.Basic_Meta_Name; }
        }

        [XmlIgnore]
        public color_rgba Color
        {
            set { this.ResIdeNode.Basic_Meta_NodeColor = value; }
            get { return this.ResIdeNode.Basic_Meta_NodeColor; }
        }

        /// <summary>
        /// IsExpanded lives in the addition params and is a separate flag from IsExpand below;
        /// IsExpandAllHierarchy and GetNode read only IsExpand.
        /// </summary>
        [XmlIgnore]
        public bool IsExpanded
        {
            set { this.ResIdeNodeAdditionParam.IsExpanded = value; }
            get { return this.ResIdeNodeAdditionParam.IsExpanded; }
        }

        private bool Selected_;
        [UndoSubject]
        public virtual bool Selected
        {
            get { return this.Selected_; }
            set { this.Selected_ = value; }
        }

        /// <summary>
        /// The undo attribute uses IsShallowCopy so a snapshot keeps the same parent object instead
        /// of deep-copying the whole tree above this node.
        /// </summary>
        [NonSerialized]
        private GroupNodeBase Parent_;
        [XmlIgnore]
        [UndoSubject(IsShallowCopy = true)]
        public GroupNodeBase Parent
        {
            get { return this.Parent_; }
            // Only this node's GlobalPosition is rebuilt here; descendants keep their old global
            // positions until their own MakeGlobalPosition runs.
            set{
                this.Parent_ = value; 
                // 親が設定された瞬間に、自分のグローバル座標をリフレッシュ
                this.MakeGlobalPosition();
            }
        }
        /// <summary>
        /// A plain node is a leaf, so the base reports no children.
        /// </summary>
        public virtual int ChildCount
        {
            get { return (0); }
        }
        /// <summary>
        /// Here this is the candidate parent and self is the node being attached. An EffectField
        /// may go under a Root/Dummy control node or any emitter node; every other node may go only
        /// under a control node.
        /// </summary>
        public bool IsConnectParent(NodeBase self)
        {
            if (self as EffectField != null)
            {
                // フィールドは制御とエミッターノードに繋がる
                if (this.IsControlNode) return true;
                if (this.IsEmitterNode) return true;
            }else{
                // エミッター・制御ノードは制御ノードのみ
                if (this.IsControlNode) return true;
            }
            return false;
        }
        /// <summary>
        /// True only when attached to a parent that is not abstract; the LocalPosition setter
        /// applies its minimum-y rule only in this state.
        /// </summary>
        public bool IsDisconnectFromParent
        {
            get
            {
                // 親が有り、アブストラクトじゃ無い
                return (this.HasParent && (this.Parent.IsAbstract == false));
            }
        }
        public bool IsConnectChild
        {
            get
            {
                return (true);
            }
        }
        /// <summary>
        /// Recurses up the chain, so a node counts as parent-selected if any ancestor at any depth
        /// is selected; drag handling uses this to skip nodes carried along by a selected ancestor.
        /// </summary>
        public bool ParentSelected
        {
            get
            {   // 親か先祖が選択されているならば、親が選択されている
                return ((this.HasParent == true) && (this.Parent.Selected || this.Parent.ParentSelected));
            }
        }
        public bool HasParent
        {
            get
            {
                return this.Parent_ != null;
            }
        }

        /// <summary>
        /// True only when Texture_Layer1_PictureName carries at least one
        /// GroupUnitParameterAttribute and a DataNodeParameterAttribute whose IsContains accepts
        /// this node's DataNodeParameterString; the inner attribute is only checked for presence.
        /// </summary>
        public bool IsUseTexture
        {
            get
            {
                PropertyInfo p = typeof(ResIdeNode).GetProperty("Texture_Layer1_PictureName");
                foreach (var a1 in DotNet.Instance.GetCustomAttributes<DataNodeParameterAttribute>(p))
                {
                    foreach (var a2 in DotNet.Instance.GetCustomAttributes<GroupUnitParameterAttribute>(p))
                    {
                        if (a1.IsContains(this.DataNodeParameterString))
                        {
                            return (true);
                        }
                    }
                }
                return (false);
            }
        }

        /// <summary>
        /// Walks up until it finds a parent whose exact runtime type is EffectProject; it returns
        /// null when no ancestor matches, for example on a detached node.
        /// </summary>
        public EffectProject ParentEffectProject
        {
            get
            {
                if (this.HasParent)
                {
                    if (this.Parent.GetType() != typeof(EffectProject))
                    {
                        return (this.Parent.ParentEffectProject);
                    }else{
                        return ((EffectProject)(this.Parent));
                    }
                }
                return (null);
            }
        }
        #endregion

        #region ゲッター
        /// <summary>
        /// Only Root and Dummy count as control nodes, the only parents IsConnectParent allows for
        /// non-field nodes.
        /// </summary>
        public bool IsControlNode
        {
            get
            {
                switch (this.ResIdeNode.Basic_Meta_NodeType)
                {
                    case NodeTypeConst.Root:
                    case NodeTypeConst.Dummy:
                        {
                            return (true);
                        }
                    default: break;
                }
                return (false);
            }
        }
        /// <summary>
        /// Five node types count as emitters, EmitterPeripheralPoint among them.
        /// </summary>
        public bool IsEmitterNode
        {
            get
            {
                switch (this.ResIdeNode.Basic_Meta_NodeType)
                {
                    case NodeTypeConst.EmitterPoint:
                    case NodeTypeConst.EmitterLine:
                    case NodeTypeConst.EmitterRingInside:
                    case NodeTypeConst.EmitterRingSurface:
                    case NodeTypeConst.EmitterPeripheralPoint:
                        {
                            return (true);
                        }
                    default: break;
                }
                return (false);
            }
        }
        /// <summary>
        /// Six node types count as fields, the damping/noise/turbulence ones and the three force
        /// types.
        /// </summary>
        public bool IsFieldNode
        {
            get
            {
                switch (this.ResIdeNode.Basic_Meta_NodeType)
                {
                    case NodeTypeConst.FieldDamping:
                    case NodeTypeConst.FieldNoise:
                    case NodeTypeConst.FieldTurbulence:
                    case NodeTypeConst.ForceGravity:
                    case NodeTypeConst.ForceOrbital:
                    case NodeTypeConst.ForceVortex:
                        {
                            return (true);
                        }
                    default: break;
                }
                return (false);
            }
        }
        /// <summary>
        /// Re-derives the coarse node type from the finer emitter or field type, but only when the
        /// node is already in that group. For example, an EmitterPoint node whose EmitterType is
        /// Line becomes EmitterLine, and a field node with FieldType Gravity becomes ForceGravity.
        /// Values with no case here, such as a field type other than Vortex, Gravity or Orbital,
        /// leave the node type unchanged.
        /// </summary>
        public void SyncNodeType()
        {
            if (this.IsEmitterNode)
            {
                switch (this.ResIdeNode.Basic_Basic_EmitterType)
                {
                    case EmitterTypeConst.Point:
                        {
                            this.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterPoint;
                        }
                        break;
                    case EmitterTypeConst.Line:
                        {
                            this.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterLine;
                        }
                        break;
                    case EmitterTypeConst.RingInside:
                        {
                            this.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterRingInside;
                        }
                        break;
                    case EmitterTypeConst.RingSurface:
                        {
                            this.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterRingSurface;
                        }
                        break;
                    default: break;
                }
            }else
                if (this.IsFieldNode)
                {
                    switch (this.ResIdeNode.Basic_Basic_FieldType)
                    {
                        case FieldTypeConst.Vortex:
                            {
                                this.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.ForceVortex;
                            }
                            break;
                        case FieldTypeConst.Gravity:
                            {
                                this.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.ForceGravity;
                            }
                            break;
                        case FieldTypeConst.Orbital:
                            {
                                this.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.ForceOrbital;
                            }
                            break;
                        default: break;
                    }
                }
        }
        #endregion

        #region ツリー操作関数
        /// <summary>
        /// The base only assigns Parent, which also recomputes GlobalPosition; it is virtual so
        /// subclasses can extend re-linking, and LoadFromStream calls it after deserializing.
        /// </summary>
        public virtual void SetParentHierarchy(GroupNodeBase parent)
        {
            // 親を含め先祖を見てはいけない
            this.Parent = parent;
        }
        #endregion

        #region 位置・座標
        // 直下の親GroupNode内でのローカル座標
        private vector3d LocalPosition_ = new vector3d();
        /// <summary>
        /// After storing the value, the setter raises y to at least 8 * 2 + 16 = 32 when the node
        /// hangs under a non-abstract parent. For example, y = 10 becomes 32 and y = 48 stays. It
        /// then refreshes GlobalPosition.
        /// </summary>
        [UndoSubject]
        public vector3d LocalPosition
        {
            get { return this.LocalPosition_; }
            set { 
                this.LocalPosition_ = value;
                if (this.IsDisconnectFromParent)
                {   // 切り離され時は座標制限
                    this.LocalPosition_.y_ = Math.Max(this.LocalPosition_.y_, NodeBase.Height * 2.0f + NodeBase.IntervalLengthY);
                }
                // ｶﾞﾛｰﾊﾞﾙ座標を作る
                this.MakeGlobalPosition();
            }
        }

        // 先祖を含めて、Root下からのグローバル座標
        private vector3d GlobalPosition_ = new vector3d();
        /// <summary>
        /// Read-only from outside; MakeGlobalPosition updates this object in place, and children
        /// add it to their own local offsets.
        /// </summary>
        public vector3d GlobalPosition
        {
            get { return this.GlobalPosition_; }
        }

        // グローバル座標をローカル座標に変換する関数
        public vector3d MakeLocalPositionFromGlobalPosition(vector3d global_position)
        {
            // Uses vector3d.sub to take the difference between the given position and this node's
            // global position, giving a position relative to this node.
            vector3d lp = new vector3d();
            lp.sub(global_position, this.GlobalPosition);
            return (lp);
        }

        // ドラッグ移動開始直後のローカル座標
        [XmlIgnore]
        public vector3d MoveBeginLocalPosition
        {
            get;
            set;
        }




        #endregion

        #region 情報の取得と設定

        /// <summary>
        /// ツリー構造の情報というより、セーブ・ロードされる情報。
        /// 文字列からC#プログラム側のメンバ変数を変更でき、メンバ変数の状態をコピーする。
        /// </summary>
        /// <returns>セーブ・ロード情報</returns>
        public UndoInfo GetUndoInfo()
        {
            // Enumerates every public property of the runtime type, so subclass properties marked
            // [UndoSubject] are captured too, keyed by property name. Values are deep-copied
            // unless the attribute asks for a shallow copy, so a snapshot does not change when the
            // live node is edited later.
            UndoInfo ui = new UndoInfo();
            // 自分のプロパティを列挙
            foreach (PropertyInfo p in this.GetType().GetProperties())
            {
                // Undo対象と成ってる属性を抜き取り
                foreach (var u in DotNet.Instance.GetCustomAttributes<UndoSubjectAttribute>(p))
                {
                    // 持ってきたオブジェクトがクラス・構造体の場合は、情報（アドレス）ではなく、値のコピーを持ちたいので行う。
                    // リオペン中に、ビューは無いけど情報は保っているアドレスを指しているとこまることがあったので行う。
                    ui.PropertyInfo[p.Name] = u.IsShallowCopy == true ? p.GetValue(this, null) : Copy.DeepCopyClone(p.GetValue(this, null));
                }
            }
            return (ui);
        }
        /// <summary>
        /// Writes each stored value back through its property setter, so setter logic runs again:
        /// restoring Parent or LocalPosition recomputes GlobalPosition, and LocalPosition
        /// re-applies the y clamp against whatever Parent holds at that moment. The stored objects
        /// are assigned as they are, without another clone, and a key with no matching property is
        /// not checked for here.
        /// </summary>
        public void SetUndoInfo(UndoInfo ui)
        {
            foreach (KeyValuePair<string, object> o in ui.PropertyInfo)
            {
                PropertyInfo p = DotNet.Instance.GetProperty(this.GetType(), o.Key);
                p.SetValue(this, o.Value, null);
            }
        }
        #endregion

        #region Disposable
        public virtual void Dispose()
        {
        }
        #endregion

        #region ツリー情報の取得
        /// <summary>
        /// Returns -1 when the node has no parent; otherwise the parent's ChildIndex decides the
        /// position.
        /// </summary>
        public int Index
        {
            get
            {
                return ((this.HasParent == false) ? -1 : this.Parent.ChildIndex(this));
            }
        }
        /// <summary>
        /// Sums ActiveStart up the chain: a node with 10 under a parent with 5 under a root with 0
        /// yields 15.
        /// </summary>
        public int ActiveStartHierarchy
        {
            get
            {
                return ((this.HasParent == false) ? this.ResIdeNode.Basic_Basic_ActiveStart : (this.ResIdeNode.Basic_Basic_ActiveStart + this.Parent.ActiveStartHierarchy));
            }
        }

        /// <summary>
        /// 展開されてるかどうかの情報を保持する。
        /// </summary>
        private bool IsExpand_ = true;
        /// <summary>
        /// Defaults to true, so new nodes count as expanded for visibility checks.
        /// </summary>
        [UndoSubject]
        public bool IsExpand
        {
            get { return (this.IsExpand_); }
            set { this.IsExpand_ = value; }
        }
        #endregion

        #region 全ノードが展開されているか？

        /// <summary>
        /// 自分から先祖が全て展開されているか？自分はここでは相談されていない。
        /// </summary>
        /// <returns>展開されていればtrue</returns>
        public bool IsExpandAllHierarchy()
        {
            // Passes true so this node's own IsExpand is ignored and only its ancestors are
            // tested.
            return (this.IsExpandAllHierarchy(true));
        }
        /// <summary>
        /// Every ancestor after the first call must have IsExpand true. For example, if A is
        /// collapsed, its child B reports false, while A itself still reports true as long as A's
        /// own ancestors are expanded.
        /// </summary>
        private bool IsExpandAllHierarchy(bool is_first)
        {
            if (is_first == false)
            {
                if (this.IsExpand == false) return (false);
            }
            if (this.HasParent == true)
            {
                if (this.Parent.IsExpandAllHierarchy(false) == false)
                {
                    return (false);
                }
            }
            return (true);
        }
        #endregion

        #region 座標・矩形判定

        /// <summary>
        /// Copies the local position into GlobalPosition and then adds the parent's current global
        /// position. For example, local (16, 32) under a parent at (100, 40) gives (116, 72). The
        /// base does not cascade to children.
        /// </summary>
        public virtual void MakeGlobalPosition()
        {
            // ローカル座標を、グローバル座標にコピー
            this.LocalPosition_.copy(this.GlobalPosition);
            // 親座標を足す
            if (this.HasParent)
            {
                this.GlobalPosition.add(this.Parent.GlobalPosition);
            }
        }
        public virtual NodeBase GetNode(vector3d position)
        {
            // A point counts as a hit when it lies within the half-extents and every ancestor is
            // expanded. For a node at (0, 0), the point (50, -8) hits and (57, 0) misses.
            if (
                (Math.Abs(position.x_ - this.GlobalPosition.x_) <= NodeBase.Width)
                &&
                (Math.Abs(position.y_ - this.GlobalPosition.y_) <= NodeBase.Height)
                &&
                (this.IsExpandAllHierarchy() == true)
              )
            {
                return (this);
            }
            return (null);
        }
        #endregion

        #region ノードの垂直探索（返り値不要）
        /// <summary>
        /// The short form passes null for the child filter and the three timing callbacks.
        /// </summary>
        public void ForwardTraverseNode(NodeBase.PredicateDelegate predicate)
        {
            // 一段目の処理
            this.ForwardTraverseNode(predicate, null, null, null, null);
        }

        /// <summary>
        /// The base visits only this node; the child filter and timing callbacks are ignored here,
        /// and subclasses that override the method can use them.
        /// </summary>
        public virtual void ForwardTraverseNode(
            NodeBase.PredicateDelegate predicate,
            NodeBase.IsTraverseChildNodeDelegate is_traverse_child_node,
            NodeBase.PredicateDelegate timing_a,
            NodeBase.PredicateDelegate timing_b,
            NodeBase.PredicateDelegate timing_c
        )
        {
            if (predicate != null) { predicate(this); }
        }

        public void ReverseTraverseNode(NodeBase.PredicateDelegate predicate)
        {
            // 一段目の処理
            this.ReverseTraverseNode(predicate, null, null, null, null);
        }

        /// <summary>
        /// Same as the forward walk for a single node; only overrides that visit children can
        /// differ in order.
        /// </summary>
        public virtual void ReverseTraverseNode(
            NodeBase.PredicateDelegate predicate,
            NodeBase.IsTraverseChildNodeDelegate is_traverse_child_node,
            NodeBase.PredicateDelegate timing_a,
            NodeBase.PredicateDelegate timing_b,
            NodeBase.PredicateDelegate timing_c
        )
        {
            if (predicate != null) { predicate(this); }
        }
        #endregion

        #region ドラッグ移動処理

        /// <summary>
        /// Records the start position only for nodes with no selected ancestor; DragMove also skips
        /// nodes under a selected ancestor, so their local offset stays unchanged. This must run
        /// before DragMove, which reads MoveBeginLocalPosition.
        /// </summary>
        public virtual void BeginDragMove()
        {
            // 独立状態のみパラメータ変更
            if (!this.ParentSelected)
            {
                this.MoveBeginLocalPosition = this.LocalPosition;
            }
        }
        /// <summary>
        /// The new position is the start position minus the snapped diff, snapped again, then
        /// passed through the LocalPosition setter. For example, start (40, 48) and diff (13, -20)
        /// snap the diff to (8, -16), giving (32, 64); a y below 32 would then be clamped under a
        /// non-abstract parent.
        /// </summary>
        public virtual void DragMove(vector3d diff)
        {
            // 独立状態のみパラメータ変更
            if (!this.ParentSelected)
            {
                vector3d lp = this.MoveBeginLocalPosition.clone();
                vector3d df = NodeBase.AlignPosition(diff);
                lp.x_ -= df.x_;
                lp.y_ -= df.y_;
                this.LocalPosition = NodeBase.AlignPosition(lp);
            }
        }
        /// <summary>
        /// Truncates toward zero through the int cast, so negative values move up toward zero: 23
        /// becomes 16 and -20 becomes -16. The z component of the clone is kept as it was.
        /// </summary>
        public static vector3d AlignPosition(vector3d src)
        {
            vector3d dst = src.clone();
            dst.x_ = ((int)dst.x_ / PositionAlign) * PositionAlign;
            dst.y_ = ((int)dst.y_ / PositionAlign) * PositionAlign;
            return (dst);
        }
        #endregion

        #region ファイルからノードの作成とファイルへのノード情報の永続化

        public void SaveToStream(Stream stream)
        {
            // The serializer is built for the runtime type with the overrides, so a ChildList of
            // mixed node subclasses can be written.
            XmlSerializer s = new XmlSerializer(this.GetType(), NodeBase.XmlAttributeOverrides());
            s.Serialize(stream, this);
        }

        public void SaveToFile(string filename)
        {
            // FileMode.Create replaces any existing file.
            using (FileStream f = new FileStream(filename, FileMode.Create))
            {
                this.SaveToStream(f);
            }
        }

        public static NodeBase LoadFromStream<T>(Stream stream, GroupNodeBase parent)
        {
            // Deserializes as T and casts to NodeBase, so T must derive from NodeBase. Because
            // Parent is not serialized, the link is restored through SetParentHierarchy; a null
            // parent leaves the node as a root.
            XmlSerializer s = new XmlSerializer(typeof(T), NodeBase.XmlAttributeOverrides());
            NodeBase n = (NodeBase)s.Deserialize(stream);
            n.SetParentHierarchy(parent);
            return (n);
        }

        public static NodeBase LoadFromFile<T>(string filename, GroupNodeBase parent)
        {
            // FileMode.Open throws when the file does not exist; the stream is closed after
            // loading.
            using (FileStream f = new FileStream(filename, FileMode.Open))
            {
                return (NodeBase.LoadFromStream<T>(f, parent));
            }
        }

        private static XmlAttributeOverrides XmlAttributeOverrides()
        {
            // 混在したメンバーが保存及びロードで処理される為に必要
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            // Every NodeBase type found in the executing assembly, including NodeBase itself, is
            // registered as an allowed item of GroupNodeBase.ChildList. Without these entries,
            // XmlSerializer rejects derived types in the list. The assembly is scanned again on
            // every call.
            XmlAttributes attributes = new XmlAttributes();
            // このアセンブリのクラスが対象
            Type[] subclasses = Assembly.GetExecutingAssembly().GetTypes();
            foreach (Type subclass in subclasses)
            {   // 自分か子孫だったら対象にする
                if ((subclass.IsSubclassOf(typeof(NodeBase))) || (subclass == typeof(NodeBase)))
                {
                    attributes.XmlArrayItems.Add(new XmlArrayItemAttribute(subclass));
                }
            }
            overrides.Add(typeof(GroupNodeBase), "ChildList", attributes);

            return (overrides);
        }
        #endregion

        /// <summary>
        /// Extends the half-extents by half of each interval: x spans ±(56 + 8) = ±64 and y spans
        /// ±(8 + 8) = ±16 around GlobalPosition.
        /// </summary>
        public virtual Rectangle HierarchyRectangle()
        {
            Rectangle rt = new Rectangle();
            rt.MinX = this.GlobalPosition.x_ - NodeBase.Width - NodeBase.IntervalLengthX * 0.5f;
            rt.MaxX = this.GlobalPosition.x_ + NodeBase.Width + NodeBase.IntervalLengthX * 0.5f;
            rt.MinY = this.GlobalPosition.y_ - NodeBase.Height - NodeBase.IntervalLengthY * 0.5f;
            rt.MaxY = this.GlobalPosition.y_ + NodeBase.Height + NodeBase.IntervalLengthY * 0.5f;
            return (rt);
        }
        /// <summary>
        /// Counts ancestors: a root is 0 and its direct child is 1.
        /// </summary>
        public int GenerationCount
        {
            get
            {
               return ((this.HasParent == false) ? 0 : (this.Parent.GenerationCount + 1));
            }
        }

        /// <summary>
        /// Joins the summary lines with "\n" and no trailing newline; an empty list gives an empty
        /// string.
        /// </summary>
        public string SummryString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                bool ft = true;
                foreach (string p in this.SummryStringList)
                {
                    if (ft == false)
                    {
                        sb.Append("\n");
                    }
                    else
                    {
                        ft = false;
                    }
                    sb.Append(p);
                }
                return (sb.ToString());
            }
        }
        /// <summary>
        /// Returns the ResIdeNode property value only when the property exists, has a
        /// GroupUnitParameterAttribute, and has a DataNodeParameterAttribute that accepts this
        /// node's kind. Otherwise it returns null, which SummryStringList uses to leave the line
        /// out.
        /// </summary>
        private object GetPropertySummry(string property_name)
        {
            PropertyInfo p = typeof(ResIdeNode).GetProperty(property_name);
            if (p != null)
            {
                foreach (var a1 in DotNet.Instance.GetCustomAttributes<DataNodeParameterAttribute>(p))
                {
                    foreach (var a2 in DotNet.Instance.GetCustomAttributes<GroupUnitParameterAttribute>(p))
                    {
                        if (a1.IsContains(this.DataNodeParameterString))
                        {
                            // 所属してるあれやねん
                            return (p.GetValue(this.ResIdeNode, null));
                        }
                    }
                }
            }
            return (null);
        }

        /// <summary>
        /// Looks up the enum member's name and returns the Caption of its first EnumAttribute, or
        /// the fixed fallback text when the member has none.
        /// </summary>
        private string GetEnumPropertyString(object value)
        {
            Type t = value.GetType();
            string en = Enum.GetName(t, value);
            object[] e = t.GetField(en).GetCustomAttributes(typeof(EnumAttribute), false);
            foreach (EnumAttribute at in e)
            {
                return (at.Caption);
            }
            return ("不明");
        }
        /// <summary>
        /// Casts value to bool, so the caller must pass a boolean property value.
        /// </summary>
        private string GetBoolPropertyString(object value, string true_string, string false_string)
        {
            if ((bool)value == false)
            {
                return (false_string);
            }
            return (true_string);
        }

        /// <summary>
        /// False when either node is null; otherwise true only for a direct parent-child link in
        /// either direction, not for grandparents.
        /// </summary>
        public static bool IsParentChildPair(NodeBase n0, NodeBase n1)
        {
            if ((n0 == null) || (n1 == null)) return (false);
            return ((n0.Parent == n1) || (n1.Parent == n0));
        }
        public static NodeBase RiddleParent(NodeBase n0, NodeBase n1)
        {
            // Intended for a pair already confirmed by IsParentChildPair: returns n1 when n0's
            // parent is n1, otherwise n0.
            return ((n0.Parent != n1) ? n0 : n1);
        }
        public static NodeBase RiddleChild(NodeBase n0, NodeBase n1)
        {
            // Mirror of RiddleParent: returns n0 when n0's parent is n1, otherwise n1.
            return ((n0.Parent != n1) ? n1 : n0);
        }

        // 連番が字面に付いてた場合は、数直線を取り出して、それと結合する
        public void SetSequentialNumberName(List<NodeBase> src_node)
        {
            //正規表現オブジェクトの作成（連番とる用）
            Regex r1 = new Regex(@"(.*[^0-9])([0-9]+)$");

            // The regex splits a name into a prefix ending in a non-digit and trailing digits; the
            // dictionary keeps the largest number seen per prefix among the other nodes. With
            // others "Emitter3", "Emitter7" and "Spark2", this node named "Emitter1" becomes
            // "Emitter8" and "Spark" becomes "Spark3".
            Dictionary<string, SequentialNameInfo> sni = new Dictionary<string, SequentialNameInfo>();

            // シーケンシャル名が未処理
            foreach (NodeBase n in src_node)
            {
                // This node is skipped so its own current number does not raise the maximum.
                if (n != this)
                {
                    Match m = r1.Match(n.Name);
                    if (m.Success)
                    {
                        {
                            string m1 = m.Groups[1].ToString();
                            // int.Parse throws OverflowException for a digit run longer than an
                            // int can hold.
                            int m2 = int.Parse(m.Groups[2].ToString());
                            if (sni.ContainsKey(m1) == false)
                            {
                                sni[m1] = new SequentialNameInfo();
                            }
                            sni[m1].MaxNumber = Math.Max(sni[m1].MaxNumber, m2);
                        }
                    }
                }
            }

            {
                // 自分が連番なら、自分から見て大きな数字の連番名を割り当てる
                // 自分が連番じゃなけばゼロ番号の連番名を割り当てる
                Match m = r1.Match(Name);
                {
                    if (m.Success)
                    {
                        {
                            string m1 = m.Groups[1].ToString();
                            // An unseen prefix starts at 1; otherwise the number goes one past the
                            // largest seen, even if lower numbers are free.
                            int m2 = (sni.ContainsKey(m1) == false) ? 1 : sni[m1].MaxNumber + 1;
                            Name = m1 + m2.ToString();
                        }
                    }
                    else
                    {
                        // A name without trailing digits, or made only of digits such as "123", is
                        // used whole as the key: "Node" becomes "Node1", and "123" becomes "1231"
                        // unless another node matched with prefix "123".
                        int m2 = (sni.ContainsKey(Name) == false) ? 1 : sni[Name].MaxNumber + 1;
                        Name = Name + m2.ToString();
                    }
                }
            }
        }

        // 連番名の作成用情報
        private class SequentialNameInfo
        {
            public SequentialNameInfo()
            {
                // Starts at -1 so the first parsed number, even 0, replaces it.
                this.MaxNumber = -1;
            }

            public int MaxNumber { get; set; }
        }

        /// <summary>
        /// Plain bounds holder filled by HierarchyRectangle.
        /// </summary>
        public class Rectangle
        {
            public float MinX { get; set; }
            public float MaxX { get; set; }
            public float MinY { get; set; }
            public float MaxY { get; set; }
        }

        /// <summary>
        /// Filter for whether to descend into a group's children; the base traversal never calls
        /// it.
        /// </summary>
        public delegate bool IsTraverseChildNodeDelegate(GroupNodeBase node);
        public delegate void PredicateDelegate(NodeBase node);

        #region 要約情報
        /// <summary>
        /// Builds up to eleven labelled lines in a fixed order, adding a line only for properties
        /// that belong to this node kind. Display is shown as ON/OFF and the rest as enum captions.
        /// The list is rebuilt on every read and is marked [XmlIgnore] because it is derived data.
        /// </summary>
        [XmlIgnore]
        public List<string> SummryStringList
        {
            get
            {
                List<string> l = new List<string>();
                object p;

                p = this.GetPropertySummry("Basic_Meta_Display");
                if (p != null) { l.Add("表示　　　　　　　：" + this.GetBoolPropertyString(p, "ON", "OFF")); }
                p = this.GetPropertySummry("Basic_Basic_EmitterType");
                if (p != null) { l.Add("エミッタータイプ：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Generate_Basic_GenerateType");
                if (p != null) { l.Add("生成タイプ　　　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Move_Basic_TranslateType");
                if (p != null) { l.Add("移動タイプ　　　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Rotate_Basic_RotateType");
                if (p != null) { l.Add("回転タイプ　　　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Scale_Basic_ScaleType");
                if (p != null) { l.Add("拡縮タイプ　　　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Color_Basic_ColorType");
                if (p != null) { l.Add("色タイプ　　　　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Blend_Basic_BlendType");
                if (p != null) { l.Add("ブレンドタイプ　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Deformation_Basic_TransformType");
                if (p != null) { l.Add("変形タイプ　　　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Detail_Basic_QuadType");
                if (p != null) { l.Add("クアッドタイプ　：" + this.GetEnumPropertyString(p)); }
                p = this.GetPropertySummry("Detail_Basic_StripeType");
                if (p != null) { l.Add("ストライプタイプ：" + this.GetEnumPropertyString(p)); }
                return (l);
            }
        }
        #endregion
    }
}
