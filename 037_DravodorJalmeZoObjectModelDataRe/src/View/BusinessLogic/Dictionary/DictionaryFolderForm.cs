/*
 * Shows and edits a dictionary folder: a trimmed name and an icon taken from the folder's
 * category. ActivateRoutine stores the display name as a baseline, loads the category icon or a
 * default bitmap, and then attaches the handlers. Dirty combines the base state, a name that
 * differs from the baseline and a flag set when a new icon is picked. CanSave rejects an empty
 * name or one already used in the parent library. SaveRoutine writes the name, and for existing
 * folders also the category icon, and SaveCompleted resets the baseline and the icon flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary
{
    /// <summary>
    /// Hidden from the designer property grid and toolbox; it is placed on a folder object in code.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class DictionaryFolderForm : BasePropertiesControl
    {
        #region Fields (2)

        /// <summary>
        /// Identity string for this form, built from its full type name.
        /// </summary>
        public static string UniqueName = typeof(DictionaryFolderForm).FullName;
        /// <summary>
        /// Name as last loaded or saved; DirtyName compares the trimmed text box value against it.
        /// </summary>
        private string _InitializeName;
        /// <summary>
        /// Icon loaded at activation or picked by the user; SelectedImage falls back to the button
        /// image when this is null.
        /// </summary>
        private Image _SelectedImage; 

        #endregion Fields
        #region Constructors (1)

        public DictionaryFolderForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
        }

        #endregion Constructors
        #region Methods (27)

        // Private Methods (20) 
        /// <summary>
        /// Метод называется только в случае, когда данную форму прописывает менеджер представлений.
        /// Это происходит только в случае объектов-каталогов с не установленным ClassID: т.е. когда форма не установлена объекту по умолчанию.
        /// Только объекты-каталоги для папки справочников не имеют установленного ClassID, и по этому переопределяем метод @see InitNewObject
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="contextContainerAttribute"></param>
        /// <param name="objectSite"></param>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);

            // Activates only the first inplace view whose form is this instance; views hosting
            // other forms are left alone.
            foreach (Plugins.Forms.IInplaceFormView view in InplaceFormCollectionContainer)
            {
                if (view.InplaceForm.Equals(this))
                {
                    view.Activate();
                    break;
                }
            }
        }

        public override void Activate()
        {
            base.Activate();
            // Puts the cursor in the name box so the user can type at once.
            _NameTextBox.Focus();
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // A folder without a stored display name starts with an empty baseline rather than
            // null.
            if (ObjectHolder[PropertyTags.DisplayName].Exists)
            {
                _InitializeName = ObjectHolder[PropertyTags.DisplayName].StringValue;
            }
            else
            {
                _InitializeName = string.Empty;
            }
            _NameTextBox.Text = _InitializeName;

            // The category object is opened only to read its icon and is released when the block
            // ends.
            using (IObjectHolder cat = ObjectHolder[PropertyTags.ObjectCategoryOID].OpenObject())
            {
                if (cat[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon].Exists)
                {
                    using (
                        System.IO.Stream stream = cat[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon].OpenStream(
                                                                                              ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true))
                    {
                        // Rewinds the stream so decoding starts at the first byte.
                        stream.Position = 0;
                        using (Image loaded = Image.FromStream(stream))
                        {
                            // Copying into a new Bitmap separates the image from the stream, which
                            // Image.FromStream would otherwise need to stay open for the image's
                            // whole lifetime.
                            _SelectedImage = new Bitmap(loaded);
                        }
                    }
                }
                else
                {
                    _SelectedImage = Resources.Dictionary_Folder;
                }

                _SetImage(_SelectedImage);

            }

            // Attached after the name box is filled, so loading the name does not raise a dirty
            // notification.
            _AdviceEvents();
        }

        private void _SetImage(Image image)
        {
            _ImageButton.Image = Category.IconManager.ResizeIconAndFixTransparency(image, image.Width, image.Height);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // A picked but unsaved icon is dropped, so the next activation starts clean.
            IconDirty = false;
            _UnadviceEvents();
        }

        // После того как были выполнены все изменения - и сохранение, и изменения в самой форме - необходимо
        // перечитать свойства из креплений, что бы спросить, есть ли изменения. На этом моменте происходит
        // сброс установок и состояния Dierty.
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // The trimmed text becomes the new baseline. Writing it back while the handlers are
            // still attached raises TextChanged if spaces were removed, and DirtyName is then
            // false.
            _InitializeName = NameText;
            _NameTextBox.Text = NameText;
            IconDirty = false;
        }

        private void _AdviceEvents()
        {
            _NameTextBox.TextChanged += _NameTextBox_TextChanged;
            _ImageButton.Click += _ImageButton_Click;
        }

        private void _UnadviceEvents()
        {
            _NameTextBox.TextChanged -= _NameTextBox_TextChanged;
            _ImageButton.Click -= _ImageButton_Click;
        }

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Only notifies listeners; Dirty recomputes the actual state when it is read.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        public override bool Dirty
        {
            get
            {
                return base.Dirty || DirtyName || IconDirty;
            }
        }

        private bool DirtyName
        {
            get
            {
                // Before activation there is no baseline, so the name never counts as changed.
                if (!Activated)
                {
                    return false;
                }
                // Compares the trimmed text, case-sensitively. Example: "  Docs " against a
                // baseline of "Docs" is not a change.
                return string.Compare(NameText, _InitializeName) != 0;
            }
        }

        private string NameText
        {
            get
            {
                return _NameTextBox.Text.Trim();
            }
        }

        private bool IconDirty { get; set; }

        private void _ImageButton_Click(object sender, EventArgs e)
        {
            _ChoseIcons();
        }

        private void _ChoseIcons()
        {
            // The picker is given the current button image. When it returns null, the button keeps
            // its image but _SelectedImage becomes null, so SelectedImage then uses the button
            // image.
            _SelectedImage = DocumentType.SelectImageControl.ImageHelper.SelectImage(_ImageButton.Image);
            if (_SelectedImage != null)
            {
                _SetImage(_SelectedImage);
                IconDirty = true;
            }

            // Raised even when nothing was chosen, so listeners recheck Dirty in either case.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        public override bool CanSave
        {
            get
            {
                // Before activation the name box is not loaded, so only the base check applies.
                if (!Activated)
                {
                    return base.CanSave;
                }

                return base.CanSave && _ValidateName();
            }
        }

        private bool _ValidateName()
        {
            string text = _NameTextBox.Text.Trim();
            // Whitespace is trimmed before the empty check, so a name of spaces alone counts as
            // missing.
            if (string.IsNullOrEmpty(text))
            {
                _ErrorProvider.SetError(_NameTextBox, Resources.RequiredField);
                _ErrorProvider.SetIconPadding(_NameTextBox, -17);
                return false;
            }
            else if (ObjectHolder.Parent.Category.IsOrInheritedFrom(DocumentsLibrary.Category.OID)
                && ObjectHolder.Session.ObjectDataManager.GetChildrenCount(
                                                                            ObjectHolder.Parent.Id,
                                                                            DocumentsLibrary.Attributes.Dictionaries.Tag,
                                                                            new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(0, new ApplicationServer.Converters.Restrictions.IRestrictionHelper[]
                                                                            {
                                                                                new ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(PropertyTags.DisplayName, text, 65536),
                                                                                new ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(PropertyTags.ObjectOID, ObjectHolder.Id, 5)
                                                                            }).GetTableRestriction()) != 0)
            {
                _ErrorProvider.SetError(_NameTextBox, Resources.DictionaryFolderFormAlreadyExists);
                _ErrorProvider.SetIconPadding(_NameTextBox, -17);
                return false;
            }
            else
            {
                // Clears an error left from an earlier failed check.
                _ErrorProvider.SetError(_NameTextBox, string.Empty);
                return true;
            }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            // A new folder gets only its name; a picked icon is not written for it here.
            if (IsNew)
            {
                ObjectHolder[PropertyTags.DisplayName].StringValue = NameText;
            }
            else
            {
                // Обновляем иконку категории
                if (IconDirty)
                {
                    // The icon is saved on the folder's category, the same place ActivateRoutine
                    // reads it from.
                    DocumentType.SelectImageControl.ImageHelper.SaveIconToCategory(ObjectHolder.Session, ObjectHolder.CategoryId, SelectedImage);
                }

                // The name is written only when the trimmed text differs from the baseline.
                if (DirtyName)
                {
                    ObjectHolder[PropertyTags.DisplayName].StringValue = NameText;
                }
            }
        }

        private Image SelectedImage
        {
            get
            {
                // Prefers the explicitly loaded or picked image and falls back to whatever the
                // button shows.
                if (_SelectedImage != null)
                {
                    return _SelectedImage;
                }
                return _ImageButton.Image;
            }
        }
        #endregion Methods

        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container, which owns the error provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Инициализация компонентов
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _ImageButton;
        private System.Windows.Forms.GroupBox _NameGroupBox;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryFolderForm));
            this._ImageButton = new System.Windows.Forms.Button();
            this._NameGroupBox = new System.Windows.Forms.GroupBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._NameGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ImageButton
            // 
            resources.ApplyResources(this._ImageButton, "_ImageButton");
            this._ImageButton.Name = "_ImageButton";
            this._ImageButton.UseVisualStyleBackColor = true;
            // 
            // _NameGroupBox
            // 
            resources.ApplyResources(this._NameGroupBox, "_NameGroupBox");
            this._NameGroupBox.Controls.Add(this._NameTextBox);
            this._NameGroupBox.Name = "_NameGroupBox";
            this._NameGroupBox.TabStop = false;
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // DictionaryFolderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NameGroupBox);
            this.Controls.Add(this._ImageButton);
            this.Name = "DictionaryFolderForm";
            this._NameGroupBox.ResumeLayout(false);
            this._NameGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
