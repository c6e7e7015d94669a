using UnityEngine;
using System;


namespace TMPro
{
    /// <summary>
    /// Progress events raised while a distance transform is being computed.
    /// </summary>
    public enum Compute_DistanceTransform_EventTypes { Processing, Completed };

    /// <summary>
    /// Defines how mask offsets should be applied.
    /// Use to offset both rectangles at once or just one of the 2.
    /// </summary>
    public enum MaskingOffsetMode
    {
        /// <summary>
        /// Padding values for the 2 rectangles given as a percentage of the width/height of the respective rectangles.
        /// </summary>
        Percentage, 
        /// <summary>
        /// Padding values for the 2 rectangles given in pixels.
        /// </summary>
        Pixel
    }


    /// <summary>
    /// Masking options that control if and how the masking operation is going to be performed on the material.
    /// </summary>
    public enum MaskingTypes
    {
        /// <summary>
        /// No masking will be performed and the shader gets disabled on the material.
        /// </summary>
        MaskOff,
        /// <summary>
        /// Hard masking is performed where the shader uses the first available mask and performs a hard cut-off.
        /// </summary>
        MaskHard,
        /// <summary>
        /// Soft masking is performed where the shader uses the first available mask and performs a smooth falloff over a preset distance.
        /// </summary>
        MaskSoft
    }


    /// <summary>
    /// How text that does not fit its container is handled.
    /// </summary>
    public enum TextOverflowModes {

        /// <summary>
        /// Text is drawn past the container bounds and nothing is cut off.
        /// </summary>
        Overflow,

        /// <summary>
        /// Truncate the extra and add ellipsis to indicate the text has been cut off.
        /// </summary>
        Ellipsis,

        /// <summary>
        /// Mask the extra that would not be visible.
        /// </summary>
        Masking,

        /// <summary>
        /// Truncate the extra that would not fit without adding ellipsis.
        /// </summary>
        Truncate,

        /// <summary>
        /// Scrolls the text vertically by setting the TextContainer.scrollPosition.y to the scrollPosition assigned to the first link tag with SCROLL as parameter.
        /// </summary>
        ScrollRect,

        /// <summary>
        /// The overflow mode is paginated to fit the size of the container upon multiple pages.
        /// </summary>
        Page
    }


    /// <summary>
    /// How a face or outline texture is spread across the text.
    /// </summary>
    public enum TextureMappingOptions
    {
        /// <summary>
        /// Character maps the texture per character, Line and Paragraph stretch it across that
        /// span, and MatchAspect keeps the texture's ratio.
        /// </summary>
        Character, Line, Paragraph, MatchAspect
    }

    /// <summary>
    /// Render draws the text, DontRender lays it out without drawing, and GetPreferredSizes only
    /// measures it.
    /// </summary>
    public enum TextRenderFlags { Render, DontRender, GetPreferredSizes }

    /// <summary>
    /// Flags: one tag value can carry several type bits, e.g. NumericalValue | ColorValue is 5.
    /// </summary>
    [Flags]
    public enum TagType
    {
        None         = 0x0,
        NumericalValue         = 0x1,
        StringValue            = 0x2,
        ColorValue               = 0x4
    }


    /// <summary>
    /// Unit that a numeric tag value is given in; the values are fixed at 0 to 2.
    /// </summary>
    public enum TagUnits
    {
        Pixels        = 0, 
        FontUnits     = 1,
        Percentage    = 2
    }

    /// <summary>
    /// Whether a text element is a font glyph or an inline sprite.
    /// </summary>
    public enum TMP_TextElementType { Character, Sprite}


    /// <summary>
    /// Structure which contains the page info.
    /// </summary>
    public struct TMP_PageInfo
    {
        /// <summary>
        /// Index of the first character of the given page.
        /// </summary>
        public int firstCharacterIndex;


        /// <summary>
        /// Index of the last character of the given page.
        /// </summary>
        public int lastCharacterIndex;


        /// <summary>
        /// Vertical metrics of the page, used to place it relative to its lines.
        /// </summary>
        public float ascender;


        public float baseLine;


        public float descender;
    }


    /// <summary>
    /// Structure which contains Attribute settings for XML tags.
    /// </summary>
    public struct TagAttribute
    {
        /// <summary>
        /// Index of the character where the tag begins in the unparsed text.
        /// </summary>
        public int startIndex;


        /// <summary>
        /// Length of the tag in the unparsed text.
        /// </summary>
        public int length;


        /// <summary>
        /// Hashcode of the tag.
        /// This can be the hashcode of any string or a predefined value (numerical)
        /// </summary>
        public int hashCode;
    }


    /// <summary>
    /// Structure which contains XML Tag attribute information. 
    /// </summary>
    public struct XML_TagAttribute
    {
        /// <summary>
        /// Hashcode of the tag.
        /// </summary>
        public int nameHashCode;


        /// <summary>
        /// Index of the character where the value begins in the unparsed text.
        /// </summary>
        public int valueStartIndex;


        /// <summary>
        /// Index of where the value ends in the unparsed text.
        /// </summary>
        public int valueDecimalIndex;
        

        /// <summary>
        /// Length of the value.
        /// </summary>
        public int valueLength;


        /// <summary>
        /// Hashcode of the value.
        /// </summary>
        public int valueHashCode;
    }


    /// <summary>
    /// Links a sprite to the character it replaces and the vertex slot it occupies.
    /// </summary>
    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }
}
