// Stand-in for the constants of the KoDraw type library (KoDrawLib/AxKoDrawLib, ZentatoType), which
// can't be had. Each holder sits in the namespace that the files using it import; the values are
// the ones this stand-in's AxKoDraw understands (they agree with the raw numbers the code passes).
// KoParam and KoFuncMode are global: the file using them (MainForm.WindowEvents.cs) imports neither namespace.
using System.Runtime.InteropServices;

namespace AxKoDrawLib
{
    /// <summary>KoEntityOperate codes used by name (the raw codes 2..7, 16, 17, 20 are listed in AxKoDraw).</summary>
    public static class _Ko_ENTITY_OPERATE
    {
        public const int ENTITY_OP_UNDO = 0;
        public const int ENTITY_OP_REDO = 1;
        public const int ENTITY_OP_SAVE = 8;
        public const int ENTITY_OP_PLEASE_OPEN = 9;
        public const int ENTITY_OP_CLOSE_MANY_PAGE = 10;
        public const int ENTITY_OP_CLEARALL = 20;
    }

    public static class _Ko_PARAM
    {
        /// <summary>Zoom rate of the video sent with draw marks (same id as KoSetParam(23, ...)).</summary>
        public const int Ko_SET_IS_DRAW_MARK_SENDMSG = 23;
    }

    public enum KoDrawOptionID
    {
        kdoUseTempFileOnSave = 73,
    }

    public enum KoFontStyle
    {
        KO_TEXT_FONTATTR = 6,
    }

    public enum EntityOperateConstant
    {
        KO_REDO_ALLOBJECT = 21,
    }

    public enum MouseStateConstant
    {
        MS_CHOOSEOBJECT = 1,
    }

    public enum EntityType
    {
        Entity_Demarcate = 55,
    }

    /// <summary>Dimension tools of the document page (measurements; kept apart from the raw drawing-tool numbers).</summary>
    public enum enumEntityType
    {
        ENT_DIMENSION_OBJECT_LINEAR = 100,
        ENT_DIMENSION_OBJECT_RADIAL = 101,
        ENT_DIMENSION_OBJECT_VECLINEAR = 102,
        ENT_DIMENSION_OBJECT_SPACE = 103,
        ENT_DIMENSION_OBJECT_PROFJECTION = 104,
        ENT_DIMENSION_OBJECT_RJIAO = 105,
        ENT_DIMENSION_CHANGKUAN = 106,
        ENT_LINETOOL_NETSTRUCTURE = 107,
        ENT_DIMENSION_POINT_TOOL = 108,
        ENT_pareto_diagram = 109,
        ENT_DIMENSION_OBJECT_RGB = 110,
        ENT_DIMENSION_THROUGH_HOLE = 111,
        ENT_DIMENSION_CIRCLE_COUNT = 112,
        ENT_DIMENSION_CROSS_NOGULAR = 113,
        ENT_DIMENSION_CIRCULARITY = 114,
        ENT_DIMENSION_LINE_CIRCLE = 115,
        ENT_DIMENSION_OBJECT_ELLIPSE = 116,
        ENT_DIMENSION_CIRCLE_ARCL = 117,
        ENT_knifeCollsion = 118,
        ENT_DIMENSION_CIRCLE = 119,
    }

    /// <summary>KoSetFunctionMode: 0 draws the current entity type, 1 (no tool) and 6 select and move shapes.</summary>
    public enum enumFunctionMode
    {
        NEW_LINE_TOOL = 0,
        MOVESHAPE = 6,
    }

    public enum EffectApplyType
    {
        EffectApplyType_Preview = 1,
    }

    /// <summary>Argument block of the colour-curves effect, passed to KoApplyEffect as a pointer.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public class Effect_ColorCurvesArgInfo
    {
        public byte nInputB;
        public byte nOutputB;
        public byte nInputW;
        public byte nOutputW;
        public byte nWhitePrecent;
        public byte nChannel;
        public byte nFlag;
        [MarshalAs(UnmanagedType.I1)]
        public bool bCalcEveryFrameInPreMode;
        public int nCalcValue;
    }
}

/// <summary>KoSetParam id: open only the first page of a document (the code also passes 72 raw).</summary>
public enum KoParam
{
    KP_SET_SINGLE_PAGE_MODE = 72,
}

/// <summary>KoSetFunctionMode value: no tool, the mouse selects and moves shapes.</summary>
public enum KoFuncMode
{
    KD_F_NOTHING = 1,
}

namespace KoDrawLib
{
    public enum EMEffect
    {
        EM_COLOR_CURVES_VALUE = 15,
    }
}

namespace ZentatoType
{
    /// <summary>
    /// Drawing argument: the code uses it both as an enum-like selector (compared, cast to int and
    /// passed as a KoSetParam id) and as a record with textColor/role passed to KoSetArgument by
    /// ref, so it is a struct with named static values.
    /// </summary>
    public struct EDrawArgument
    {
        private int id;
        public int textColor;
        public int role;

        private EDrawArgument(int id)
        {
            this.id = id;
            textColor = 0;
            role = 0;
        }

        public static readonly EDrawArgument argSetBackColor = new EDrawArgument(0);
        public static readonly EDrawArgument argSetForeColor = new EDrawArgument(1);
        public static readonly EDrawArgument argSetAlpha = new EDrawArgument(2);
        public static readonly EDrawArgument argSetLineWidth = new EDrawArgument(3);
        public static readonly EDrawArgument argSetLineType = new EDrawArgument(4);
        public static readonly EDrawArgument argSetTextColor = new EDrawArgument(28);
        public static readonly EDrawArgument argSetCalcLineWidth = new EDrawArgument(49);
        public static readonly EDrawArgument argSetCalcLineType = new EDrawArgument(50);
        public static readonly EDrawArgument argSetCalcAlphe = new EDrawArgument(51);
        public static readonly EDrawArgument argSetCalcFontColor = new EDrawArgument(52);

        public static explicit operator int(EDrawArgument a) { return a.id; }
        public static bool operator ==(EDrawArgument a, EDrawArgument b) { return a.id == b.id; }
        public static bool operator !=(EDrawArgument a, EDrawArgument b) { return a.id != b.id; }
        public override bool Equals(object obj) { return obj is EDrawArgument && ((EDrawArgument)obj).id == id; }
        public override int GetHashCode() { return id; }
    }
}
