/*
 * Declares integer-backed enumerations for formats, access maps, aspect conversion and aux-bus
 * settings; several members are aliases that share a value with another member.
 */
namespace CplClient
{
    public enum E_ARCFormatType
    {
	    kARC_None       = 0,
	    kARC_16x9       = (1 + 0),
	    kARC_4x3        = (1 + 1),
    }
    ;

    public enum E_AccessMapID
    {
        kMenuUnInitVal   = (-1),
	    kAccessMapNonDef        = 0,
	    kAccessMapDefault       = 1,
	    /// <summary>
	    /// Alias equal to kAccessMapDefault (1), so kAccessMap1A starts at 2 and the list runs up
	    /// to kAccessMapAll at 10.
	    /// </summary>
	    kAccessMapWorkBufBase   = kAccessMapDefault,
	    kAccessMap1A            = (1 + 1),
	    kAccessMap1B            = (1 + 2),
	    kAccessMap2A            = (1 + 3),
	    kAccessMap2B            = (1 + 4),
	    kAccessMapEIC1A         = (1 + 5),
	    kAccessMapEIC1B         = (1 + 6),
	    kAccessMapEIC2A			= (1 + 7),
	    kAccessMapEIC2B			= (1 + 8),
	    kAccessMapAll			= (1 + 9),
    }
    ;
        

    public enum E_AspectConversionType
    {
	    kAspectConversionNone		= 0,
	    kAspectConversionBar		= (0 + 1),
	    kAspectConversionCrop       = (0 + 2),
	    kAspectConversionHalfBar	= (0 + 3),
	    kAspectConversionMax        = (0 + 4),
	    /// <summary>
	    /// kAspectConversionMax and kAspectConversionStretch both equal 4, so turning 4 back into a
	    /// name may give either one.
	    /// </summary>
	    kAspectConversionStretch    = (0 + 4),
	    kAspectConversionAll        = (0 + 5),
    }
    ;

    
    public enum E_AuxBusRecordElements
    {
	    kRecElmNone,
        kRecElmVideo,
        kRecElmKey,
        kRecElmVideoKey,		
    }
    ;
    
    public enum E_AuxOutputType
    {
        kAuxOutputNormal   = 0, 
        kAuxOutputTypeDefault = kAuxOutputNormal,  // The output type normal is the dflt
        kAuxOutputTypeFirst = kAuxOutputNormal, // alias for programming
        /// <summary>
        /// A forward reference inside an enum is legal in C#; this alias resolves to
        /// kAuxDveChannel, which is 1.
        /// </summary>
        kAuxOutputTypeLast  = kAuxDveChannel,   // alias for programming
        kAuxDveChannel = 1,
    } 
    ;


}
