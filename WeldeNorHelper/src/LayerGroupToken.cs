namespace WeldeNorHelper
{
    /// <summary>
    /// A word of a layer group text: each name is the text it stands for, and LayerGroupTokenBuilder
    /// writes it with ToString(). LogicalAND and LogicalOR stand for the delimiters instead.
    /// </summary>
    public enum LayerGroupToken
    {
        LogicalAND,
        LogicalOR,
        Any,
        AllEditable,
        EDITABLE,
        VISIBLE,
        HIDDEN,
        TOP,
        BOT,
        BOTTOM,
        LAYER_TOP,
        LAYER_BOTTOM,
        LayerTop,
        LayerBot,
        GCB_LAYER_TOP,
        GCB_LAYER_BOTTOM,
        GCB_LAYER_INTERNAL,
        LAYERS_TOP_6T_L1,
        LAYERS_BOT_7B_L16,
        SIGNAL,
        psSIGNAL,
        PARTS,
        psPART,
        LayerPart,
        LayerComp,
        LayerPlacement,
        SOLDERMASK,
        SOLDER_MASK,
        SOLDERPASTE,
        LayerSilkScreen,
        DRILLS,
        GCB_RULE_AREA,
        GCB_RULE_ASSEMBLY_TOP,
        GCB_RULE_FAB_TOP,
        GCB_RULE_HOLE,
        GCB_RULE_MISC_NOTES,
        GCB_RULE_OUTLINE,
        GCB_RULE_PARTS_CONSTRAINT,
        GCB_RULE_PASTE_MASK,
        GCB_RULE_SCORING,
        GCB_RULE_SILKSCREEN,
        GCB_RULE_SOLDER_MASK,
        GCB_RULE_UNDEF1
    }
}
