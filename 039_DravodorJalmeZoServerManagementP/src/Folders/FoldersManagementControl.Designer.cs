namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders
{
   partial class FoldersManagementControl
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoldersManagementControl));
         this._FoldersManagementGroupBox = new System.Windows.Forms.GroupBox();
         this._ButtonFolderAdd = new System.Windows.Forms.Button();
         this._ButtonFolderMove = new System.Windows.Forms.Button();
         this._FoldersManagementGroupBox.SuspendLayout();
         this.SuspendLayout();
         // 
         // _FoldersManagementGroupBox
         // 
         resources.ApplyResources(this._FoldersManagementGroupBox, "_FoldersManagementGroupBox");
         this._FoldersManagementGroupBox.Controls.Add(this._ButtonFolderAdd);
         this._FoldersManagementGroupBox.Controls.Add(this._ButtonFolderMove);
         this._FoldersManagementGroupBox.Name = "_FoldersManagementGroupBox";
         this._FoldersManagementGroupBox.TabStop = false;
         // 
         // _ButtonFolderAdd
         // 
         resources.ApplyResources(this._ButtonFolderAdd, "_ButtonFolderAdd");
         this._ButtonFolderAdd.Image = global::Dravodor.JalmeZo.ServerManagement.Plugin.Resources.folder_add32;
         this._ButtonFolderAdd.Name = "_ButtonFolderAdd";
         this._ButtonFolderAdd.UseVisualStyleBackColor = true;
         // 
         // _ButtonFolderMove
         // 
         resources.ApplyResources(this._ButtonFolderMove, "_ButtonFolderMove");
         this._ButtonFolderMove.Image = global::Dravodor.JalmeZo.ServerManagement.Plugin.Resources.move_folder_32;
         this._ButtonFolderMove.Name = "_ButtonFolderMove";
         this._ButtonFolderMove.UseVisualStyleBackColor = true;
         // 
         // FoldersManagementControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this._FoldersManagementGroupBox);
         this.Name = "FoldersManagementControl";
         this._FoldersManagementGroupBox.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.GroupBox _FoldersManagementGroupBox;
      private System.Windows.Forms.Button _ButtonFolderMove;
      private System.Windows.Forms.Button _ButtonFolderAdd;
   }
}
