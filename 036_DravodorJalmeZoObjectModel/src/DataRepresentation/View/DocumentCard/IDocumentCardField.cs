/*
 * Describes one document card field: its attribute and attribute description, and display settings
 * such as name, visibility, read-only, required and display index. It also holds an untyped Value
 * with an Empty test, a DontProcessValue switch and a back reference to its IDocumentCardView.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ControlsGrid;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    public interface IDocumentCardField
    {
        IAttributeDescriptionHolder Attribute { get;}
        AttributeDescription2 AttributeDescription { get;}
        string DisplayName { get; set;}
        bool Visible { get; set;}
        bool ReadOnly { get; set;}
        bool ValueRequired { get; set;}
        int DisplayIndex { get; set; }
        IDocumentCardView DocumentCardView { get;}        
        object Value { get; set;}
        bool Empty {get;}
        bool DontProcessValue { get; set;}
    }
}
