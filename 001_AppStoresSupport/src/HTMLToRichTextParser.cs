/*
 * Converts an HTML fragment into TextMeshPro rich-text markup by walking the node tree
 * recursively. Parse maps each node name to a tag pair through GetRichTextTags, which returns the
 * opening and closing tags joined by a single space. Parse splits that pair at its first space and
 * puts the node's converted children, or a leaf's text, in between. Alignment, indentation, span
 * styling and list numbering come from helpers that read the node's style attribute; unknown
 * elements add no tags, but their content is still converted.
 */
using System;
using System.Linq;
using HtmlAgilityPack;

public class HTMLToRichTextParser
{
    /// <summary>
    /// Each call loads its input into a new HtmlDocument, so nested elements are converted by
    /// re-parsing their InnerHtml with the element name as parentName; for example
    /// "&lt;strong&gt;Hi&lt;/strong&gt;" yields "&lt;b&gt;" + Parse("Hi") + "&lt;/b&gt;", which is
    /// "&lt;b&gt;Hi&lt;/b&gt;".
    /// </summary>
    public static string Parse(string html, string parentName = "")
    {
        HtmlDocument doc = new HtmlDocument();

        string parsedText = string.Empty;
        // listNum is local to this call, so numbering restarts at 1 for each "ol" and stays 0
        // under any other parent, which gives bullets.
        int listNum = 0;
        doc.LoadHtml(html);

        HtmlNodeCollection nodes = doc.DocumentNode.ChildNodes;

        for (int i = 0; i < nodes.Count; i++)
        {
            // listNum grows once per "li" of an "ol", so whitespace between items does not count.
            if (parentName == "ol" && nodes[i].Name == "li")
            {
                listNum++;
            }

            string rtTags = GetRichTextTags(nodes[i].Name, nodes[i].Attributes, listNum);
            if (nodes[i].HasChildNodes)
            {
                // Only the first space splits the pair, so for a nested pair such as
                // "<size=150%><align=\"center\"> </align> </size>" the closing part "</align>
                // </size>" keeps its inner space in the output.
                if (!StringUtilities.IsNullOrEmpty(rtTags))
                    parsedText += rtTags.Substring(0, rtTags.IndexOf(" ")) + Parse(nodes[i].InnerHtml, nodes[i].Name) + rtTags.Substring(rtTags.IndexOf(" ") + 1);
                else
                    parsedText += Parse(nodes[i].InnerHtml, nodes[i].Name);
            }
            else
            {
                if (!StringUtilities.IsNullOrEmpty(rtTags))
                    parsedText += rtTags.Substring(0, rtTags.IndexOf(" ")) + (nodes[i].InnerText) + rtTags.Substring(rtTags.IndexOf(" ") + 1);
                else
                    parsedText += nodes[i].InnerText;
            }
        }
        return parsedText;
    }

    /// <summary>
    /// Headings scale from 150% for h1 down to 50% for h6 in 20-point steps, with any alignment
    /// nested inside the size tag; "ol" has no case, so it adds nothing itself and only numbers its
    /// children.
    /// </summary>
    static string GetRichTextTags(string tag, HtmlAttributeCollection attributes, int listNum)
    {
        switch (tag)
        {
            case "p":
            case "div":
                return ParseAlignment(attributes);
            case "strong":
                return "<b> </b>";
            case "em":
                return "<i> </i>";
            case "span":
                return ParseSpan(attributes);
            case "h1":
                return "<size=150%>" + ParseAlignment(attributes) + " </size>";
            case "h2":
                return "<size=130%>" + ParseAlignment(attributes) + " </size>";
            case "h3":
                return "<size=110%>" + ParseAlignment(attributes) + " </size>";
            case "h4":
                return "<size=90%>" + ParseAlignment(attributes) + " </size>";
            case "h5":
                return "<size=70%>" + ParseAlignment(attributes) + " </size>";
            case "h6":
                return "<size=50%>" + ParseAlignment(attributes) + " </size>";
            case "ul":
                return ParseAlignment(attributes);
            case "li":
                return ParseListItem(listNum);
        }
        return string.Empty;
    }

    private static string ParseListItem(int listNum)
    {
        // A count of 0 means the item is not inside an "ol", so it gets a bullet; otherwise it
        // shows its position, such as "2.".
        if (listNum == 0)
        {
            return "<indent=10%>•<indent=15%> </indent></indent>";
        }
        return "<indent=10%>" + listNum + ".<indent=15%> </indent></indent>";
    }

    static string ParseSpan(HtmlAttributeCollection attributes)
    {
        HtmlAttribute att = attributes.SingleOrDefault(attribute => attribute.Name == "style");

        if (att != null)
        {
            if (att.Value.IndexOf("underline") != -1)
            {
                return "<u> </u>";
            }
            else if (att.Value.IndexOf("color") != -1)
            {
                // Takes seven characters from the first "#", e.g. "color: #ff0000;" gives
                // "#ff0000"; short or three-digit colors are not handled. With no "#" (rgb() or a
                // name), or fewer than seven characters from it, the text is left unformatted.
                int colorIndex = att.Value.IndexOf("#");
                if (colorIndex == -1 || colorIndex + 7 > att.Value.Length)
                    return string.Empty;
                return "<color=" + att.Value.Substring(colorIndex, 7) + "> </color>";
            }
            else
            {
                return string.Empty;
            }
        }

        return string.Empty;
    }

    static string ParseAlignment(HtmlAttributeCollection attributes)
    {
        HtmlAttribute att = attributes.SingleOrDefault(attribute => attribute.Name == "style");
        if (att != null)
        {
            // Matching uses exact substrings, so "text-align:center" without the space gets no
            // tag; with no recognised alignment, any padding-left is dropped too, because
            // indentation is only added inside an align pair.
            if (att.Value.IndexOf("text-align: center") != -1)
            {
                return "<align=\"center\">" + ParseIndentation(attributes) + " </align>";
            }
            if (att.Value.IndexOf("text-align: right") != -1)
            {
                return "<align=\"right\">" + ParseIndentation(attributes) + " </align>";
            }
            if (att.Value.IndexOf("text-align: left") != -1)
            {
                return "<align=\"left\">" + ParseIndentation(attributes) + " </align>";
            }

            return string.Empty;
        }

        return string.Empty;
    }

    static string ParseIndentation(HtmlAttributeCollection attributes)
    {
        HtmlAttribute att = attributes.SingleOrDefault(attribute => attribute.Name == "style");

        if (att != null)
        {
            if (att.Value.IndexOf("padding-left") != -1)
            {
                // For "padding-left: 40px;" the value runs from the end of the prefix through
                // "px", giving "<pos=40px> </pos>".
                int valueStartIndex = att.Value.IndexOf("padding-left: ") + "padding-left: ".Length;
                int valueEndIndex = att.Value.IndexOf("px", valueStartIndex) + 2;
                return "<pos=" + att.Value.Substring(valueStartIndex, valueEndIndex - valueStartIndex) + "> </pos>";
            }
            return string.Empty;
        }

        return string.Empty;
    }
}
