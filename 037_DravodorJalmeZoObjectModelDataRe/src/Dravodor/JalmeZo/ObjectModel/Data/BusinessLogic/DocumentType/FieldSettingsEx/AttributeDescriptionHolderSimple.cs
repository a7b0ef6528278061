using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
internal class AttributeDescriptionHolderSimple : IAttributeDescriptionHolder, ISessionHolder
    {
    /// <summary>
    /// The name and tag are stored exactly as passed, with no null check, so a null name makes Name
    /// and DisplayName return null.
    /// </summary>
    public AttributeDescriptionHolderSimple(string name, DS.TPropertyTag tag)
        {
        _Name = name;
        _Tag = tag;
        }
    
    #region fields

    /// <summary>
    /// Both fields start with defaults, but the only constructor overwrites them.
    /// </summary>
    private string _Name = String.Empty;
    private DS.TPropertyTag _Tag = new DS.TPropertyTag();
    #endregion

    #region IAttributeDescriptionHolder Members

    public ICategoryDescriptionHolder AttributeCategory
        {
        get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

    public AttributeDescription AttributeDescription
        {
        get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

    /// <summary>
    /// Returns null, so callers get no contained category for this holder.
    /// </summary>
    public ICategoryDescriptionHolder ContainedCategory
        {
        get { return null; }
        }

    public string DisplayName
        {
        get { return _Name; }
        }

    public string Name
        {
        get { return _Name; }
        }

    public ICategoryDescriptionHolder ParentCategory
        {
        get { throw new NotImplementedException("The method or operation is not implemented."); }
        }
    
    public ICategoryDescriptionHolder OriginalParentCategory
        {
        get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

    public Dravodor.JalmeZo.ApplicationServer.DataStructures.TPropertyTag Tag
        {
        get { return _Tag; }
        }

    /// <summary>
    /// Returns null, like ContainedCategory.
    /// </summary>
    public ICategoryDescriptionHolder ViewCategory
        {
        get { return null; }
        }

    public AttributeFormat Format
        {
        get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

    #endregion

    #region ISessionHolder Members

    public IObjectHolder OpenObject()
        {
        throw new NotImplementedException();
        }

    public IJalmeZoSession Session
        {
        get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

    #endregion

    #region IDisposable Members

    public void Dispose()
        {
        throw new Exception("The method or operation is not implemented.");
        }

    #endregion
    }
}
