using System;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    ///   An enumeration type containing choices that define the area of an item that can be selected.
    /// </summary>
    public enum SelectableAreaEnum
    {
        Anywhere = 0,
        Cells = 1,
        FirstCell = 2,
        HierarchyCell = 3,
        MimicSelectionHighlight = 4,
        Item = Anywhere
    }

    /// <summary>
    ///   An enumeration type containing choices that define at which levels tree lines are shown.
    /// </summary>
    public enum TreeLineStyleEnum
    {
        None = 0,
        AllLevels = 1,
        AllLevelsExcept0 = 2
    }

    /// <summary>
    ///  An enumeration type containing choices to define the outline style of a selection.
    /// </summary>
    public enum SelectionOutlineStyleEnum
    {
        UsingColors,
        UsingOutline,
        Full = UsingColors
    }


    /// <summary>
    ///   An enumeration type containing choices that define which colors are used for the hierarchy.
    /// </summary>
    public enum HierarchyColorStyleEnum
    {
        Inherit = 0,
        AsDefined = 1
    }

    /// <summary>
    ///   An enumeration type containing choices that define the area which triggers automatic expansion.
    /// </summary>
    public enum AutoExpandAreaEnum
    {
        FirstColumn = 0,
        HierarchyColumn = 1,
        AllColumns = 2
    }
    /// <summary>
    ///  An enumeration type containing choices that define the character search mode.
    /// </summary>
    public enum CharSearchModeEnum
    {
        None = 0,
        Char1 = 1,
        AllChars = 2
    }
    /// <summary>
    ///   An enumeration type containing choices that define when a scroll bar is shown.
    /// </summary>
    public enum ScrollStyleEnum
    {
        Visible = 0,
        Conditional = 1,
        Hidden = 2
    }
    /// <summary>
    ///   An enumeration type containing choices to specify how expand/collapse buttons should
    ///   be displayed.
    /// </summary>
    public enum ShowExpandCollapseButtonsEnum
    {
        None = 0,
        AllLevels = 1,
        Never = None
    }
    /// <summary>
    ///  An enumeration type containing choices that select the sides of columns on which gridlines
    ///	 should be shown.
    /// </summary>
    public enum GridLinesOptStyleEnum
    {
        /// <summary>
        /// Default (-1) is the only value outside GridLinesStyleEnum. The other values match it, so
        /// a cast works once Default has been resolved.
        /// </summary>
        Default = -1,
        None = 0,
        Vertical = 1,
        Horizontal = 2,
        /// <summary>
        /// Both is Vertical | Horizontal (1 | 2), so the values can be tested as bits.
        /// </summary>
        Both = 3,
        Inherit = Default
    }

    /// <summary>
    ///  An enumeration type containing choices that select the sides of columns on which gridlines
    ///	 should be shown.
    /// </summary>
    public enum GridLinesStyleEnum
    {
        None = 0,
        Vertical = 1,
        Horizontal = 2,
        Both = 3
    }
    /// <summary>
    ///  An enumeration type containing choices that define the pen style used for lines.
    /// </summary>
    public enum LinesPenStyleEnum
    {
        Solid = 0,
        Dots = 1
    }
    /// <summary>
    ///  An enumeration type containing choices that define when expand/collapse buttons are shown.
    /// </summary>
    public enum ExpandCollapseButtonStyleEnum
    {
        Conditional = 0,
        Show = 1,
        Hide = 2
    }
    /// <summary>
    /// An enumeration type containing choices that define how items are collapsed.
    /// </summary>
    public enum CollapseStyleEnum
    {
        All = 0,
        SaveCurrent = 1
    }
    /// <summary>
    /// An enumeration type containing choices that define how items are expanded.
    /// </summary>
    public enum ExpandStyleEnum
    {
        All = 0,
        DirectOnly = 1,
        Simple = 2,
        RestoreLast = 3
    }

    /// <summary>
    /// An enumeration type containing choices that define the area covered by the selection highlight.
    /// </summary>
    public enum SelectionHighlightStyleEnum
    {
        Complete = 0,
        Cells = 1,
        FirstCell = 2,
        HierarchyCell = 3,
        HierarchyPartsOnlyLoose = 4,
        HierarchyPartsOnlyTight = 5
    }
    /// <summary>
    ///   An enumeration type containing choices that define whether drag operations are detected.
    /// </summary>
    public enum DragStyleEnum
    {
        None = 0,
        Detect = 1
    }
    /// <summary>
    ///   An enumeration type containing choices that define the behavior of buttons.
    /// </summary>
    public enum ButtonBehaviorEnum
    {
        StayPressed = 0,
        BounceBack = 1
    }
    public enum ItemClickAreaEnum
    {
        EmptyArea = 0,
        ExpandCollapseButton = 1,
        ExpandCollapseButtonAll = 2,
        RowHeader = 3,
        Item = 4,
        Hierarchy = 5,
        ItemImage = 6,
        CellSel = 7,
        Cell = 8
    }

    public enum PaneEnum
    {
        Left = 0,
        Right = 1
    }
    /// <summary>
    ///   An enumeration type containing choices that define a usage location (items, header or footer).
    /// </summary>
    public enum UsageLocationEnum
    {
        items = 0,
        header = 1,
        footer = 2,
        normal = items,
        main = items,
        data = items
    }

    /// <summary>
    ///   An enumeration type containing choices that define which contents are persisted.
    /// </summary>
    [Flags()]
    public enum PersistContentsEnum
    {
        ///<summary>Persist no contents.</summary>
        None = 0x00,
        ///<summary>Persist all items, item parts, formats, etc.</summary>
        ItemsOnly = 0x01,
        ///<summary>Persist all table headers and parts, formats, etc.</summary>
        HeadersOnly = 0x02,
        ///<summary>Persist all table footers, formats, etc.</summary>
        FootersOnly = 0x04,
        ///<summary>Persist all kinds of contents.</summary>
        Contents = ItemsOnly | HeadersOnly | FootersOnly,
        /// <summary>
        /// Props lies outside the contents bits (0x07), so it can be combined with them.
        /// </summary>
        Props = 0x0100,
        ///<summary>Persist all kind of information, contents and appearances.</summary>
        All = 0xffff
    }

    public enum ButtonLookEnum
    {
        System,
        Simple,
        ThemedAppearanceXP,
        ThemedAppearanceVista,
        ThemedSystem,
        Custom
    }
    internal enum ButtonStatusEnum
    {
        None = 0,
        Pressed,
        Hot
    }

    /// <summary>
    /// The directions are single bits, so a diagonal scroll combines two of them, for example Left
    /// | Up is 0x05.
    /// </summary>
    [Flags()]
    internal enum AutoScrollDirectionEnum
    {
        None = 0,
        Left = 0x01,
        Right = 0x02,
        Up = 0x04,
        Down = 0x08
    }

    public enum EditNavigateEnum
    {
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4,
        Home = 5,
        End = 6
    }

    public enum SelectionStyleEnum
    {
        SingleItem = 0,
        MultipleItems = 1,
        SingleCell = 2,
        MultipleCells = 3,
        BlockOfCells = 4
    }
}
