namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    partial class ObjectContainerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DataGridViewEx _DataGridView;
        private System.Windows.Forms.Label _Label;
        private System.Windows.Forms.Splitter _Splitter;
        private System.Windows.Forms.Label _LabelSearchResultsEmpty;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectContainerControl));
            this._DataGridView = new DataGridViewEx();
            this._Label = new System.Windows.Forms.Label();
            this._Splitter = new System.Windows.Forms.Splitter();
            this._LabelSearchResultsEmpty = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _DataGridView
            // 
            this._DataGridView.AllowUserToAddRows = false;
            this._DataGridView.AllowUserToDeleteRows = false;
            this._DataGridView.AllowUserToOrderColumns = true;
            this._DataGridView.AllowUserToResizeRows = false;
            this._DataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DataGridView.CacheDirty = false;
            this._DataGridView.CausesValidation = false;
            resources.ApplyResources( this._DataGridView, "_DataGridView" );
            this._DataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._DataGridView.Name = "_DataGridView";
            this._DataGridView.RowHeadersVisible = false;
            this._DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataGridView.ShowCellErrors = false;
            this._DataGridView.ShowEditingIcon = false;
            this._DataGridView.ShowRowErrors = false;
            this._DataGridView.StopPainting = false;
            this._DataGridView.VirtualMode = true;
            // 
            // _Label
            // 
            resources.ApplyResources( this._Label, "_Label" );
            this._Label.Name = "_Label";
            // 
            // _Splitter
            // 
            resources.ApplyResources( this._Splitter, "_Splitter" );
            this._Splitter.Name = "_Splitter";
            this._Splitter.TabStop = false;
            this._Splitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this._Splitter_SplitterMoving);
            // 
            // _LabelSearchResultsEmpty
            // 
            this._LabelSearchResultsEmpty.BackColor = System.Drawing.SystemColors.Window;
            this._LabelSearchResultsEmpty.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources( this._LabelSearchResultsEmpty, "_LabelSearchResultsEmpty" );
            this._LabelSearchResultsEmpty.Name = "_LabelSearchResultsEmpty";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelSearchResultsEmpty);
            this.Controls.Add( this._Splitter );
            this.Controls.Add( this._DataGridView );
            this.Controls.Add( this._Label );
            this.Name = "ObjectContainerControl";
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
