namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature
{
    partial class NomenclatureInplaceForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NomenclatureInplaceForm));
            this._LabelName = new System.Windows.Forms.Label();
            this._TextBoxName = new System.Windows.Forms.TextBox();
            this._LabelDateHandingOverArchive = new System.Windows.Forms.Label();
            this._DateTimeArchiveStoring = new System.Windows.Forms.DateTimePicker();
            this._LabelGriph = new System.Windows.Forms.Label();
            this._TextBoxGriph = new System.Windows.Forms.TextBox();
            this._LabelArticles = new System.Windows.Forms.Label();
            this._TextBoxArticles = new System.Windows.Forms.TextBox();
            this._TextBoxNote = new System.Windows.Forms.TextBox();
            this._CheckBoxRequiresArchiveStoring = new System.Windows.Forms.CheckBox();
            this._LabelNote = new System.Windows.Forms.Label();
            this._TextBoxLifeTime = new System.Windows.Forms.TextBox();
            this._LabelTermStorage = new System.Windows.Forms.Label();
            this._TextBoxIndex = new System.Windows.Forms.TextBox();
            this._LabelIndex = new System.Windows.Forms.Label();
            this._DateTimeEnding = new System.Windows.Forms.DateTimePicker();
            this._DateTimeBegining = new System.Windows.Forms.DateTimePicker();
            this._LabelInputAction = new System.Windows.Forms.Label();
            this._LabelCompletion = new System.Windows.Forms.Label();
            this._CheckBoxRepeatable = new System.Windows.Forms.CheckBox();
            this._TableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanel10.SuspendLayout();
            this._TableLayoutPanel3.SuspendLayout();
            this._TableLayoutPanel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._LabelName.Name = "_LabelName";
            // 
            // _TextBoxName
            // 
            resources.ApplyResources(this._TextBoxName, "_TextBoxName");
            this._TextBoxName.Name = "_TextBoxName";
            // 
            // _LabelDateHandingOverArchive
            // 
            resources.ApplyResources(this._LabelDateHandingOverArchive, "_LabelDateHandingOverArchive");
            this._LabelDateHandingOverArchive.Name = "_LabelDateHandingOverArchive";
            // 
            // _DateTimeArchiveStoring
            // 
            resources.ApplyResources(this._DateTimeArchiveStoring, "_DateTimeArchiveStoring");
            this._DateTimeArchiveStoring.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimeArchiveStoring.Name = "_DateTimeArchiveStoring";
            this._DateTimeArchiveStoring.ShowCheckBox = true;
            // 
            // _LabelGriph
            // 
            resources.ApplyResources(this._LabelGriph, "_LabelGriph");
            this._LabelGriph.Name = "_LabelGriph";
            // 
            // _TextBoxGriph
            // 
            resources.ApplyResources(this._TextBoxGriph, "_TextBoxGriph");
            this._TextBoxGriph.Name = "_TextBoxGriph";
            // 
            // _LabelArticles
            // 
            resources.ApplyResources(this._LabelArticles, "_LabelArticles");
            this._LabelArticles.Name = "_LabelArticles";
            // 
            // _TextBoxArticles
            // 
            resources.ApplyResources(this._TextBoxArticles, "_TextBoxArticles");
            this._TextBoxArticles.Name = "_TextBoxArticles";
            // 
            // _TextBoxNote
            // 
            resources.ApplyResources(this._TextBoxNote, "_TextBoxNote");
            this._TextBoxNote.Name = "_TextBoxNote";
            // 
            // _CheckBoxRequiresArchiveStoring
            // 
            resources.ApplyResources(this._CheckBoxRequiresArchiveStoring, "_CheckBoxRequiresArchiveStoring");
            this._CheckBoxRequiresArchiveStoring.Name = "_CheckBoxRequiresArchiveStoring";
            this._CheckBoxRequiresArchiveStoring.UseVisualStyleBackColor = true;
            // 
            // _LabelNote
            // 
            resources.ApplyResources(this._LabelNote, "_LabelNote");
            this._LabelNote.Name = "_LabelNote";
            // 
            // _TextBoxLifeTime
            // 
            resources.ApplyResources(this._TextBoxLifeTime, "_TextBoxLifeTime");
            this._TextBoxLifeTime.Name = "_TextBoxLifeTime";
            // 
            // _LabelTermStorage
            // 
            resources.ApplyResources(this._LabelTermStorage, "_LabelTermStorage");
            this._LabelTermStorage.Name = "_LabelTermStorage";
            // 
            // _TextBoxIndex
            // 
            resources.ApplyResources(this._TextBoxIndex, "_TextBoxIndex");
            this._TextBoxIndex.Name = "_TextBoxIndex";
            // 
            // _LabelIndex
            // 
            resources.ApplyResources(this._LabelIndex, "_LabelIndex");
            this._LabelIndex.Name = "_LabelIndex";
            // 
            // _DateTimeEnding
            // 
            resources.ApplyResources(this._DateTimeEnding, "_DateTimeEnding");
            this._DateTimeEnding.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimeEnding.Name = "_DateTimeEnding";
            this._DateTimeEnding.ShowCheckBox = true;
            // 
            // _DateTimeBegining
            // 
            resources.ApplyResources(this._DateTimeBegining, "_DateTimeBegining");
            this._DateTimeBegining.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimeBegining.Name = "_DateTimeBegining";
            this._DateTimeBegining.ShowCheckBox = true;
            // 
            // _LabelInputAction
            // 
            resources.ApplyResources(this._LabelInputAction, "_LabelInputAction");
            this._LabelInputAction.Name = "_LabelInputAction";
            // 
            // _LabelCompletion
            // 
            resources.ApplyResources(this._LabelCompletion, "_LabelCompletion");
            this._LabelCompletion.Name = "_LabelCompletion";
            // 
            // _CheckBoxRepeatable
            // 
            resources.ApplyResources(this._CheckBoxRepeatable, "_CheckBoxRepeatable");
            this._CheckBoxRepeatable.Name = "_CheckBoxRepeatable";
            this._CheckBoxRepeatable.UseVisualStyleBackColor = true;
            // 
            // _TableLayoutPanel9
            // 
            resources.ApplyResources(this._TableLayoutPanel9, "_TableLayoutPanel9");
            this._TableLayoutPanel9.Name = "_TableLayoutPanel9";
            // 
            // _TableLayoutPanel10
            // 
            resources.ApplyResources(this._TableLayoutPanel10, "_TableLayoutPanel10");
            this._TableLayoutPanel10.Controls.Add(this._TextBoxGriph, 3, 1);
            this._TableLayoutPanel10.Controls.Add(this._TextBoxName, 1, 0);
            this._TableLayoutPanel10.Controls.Add(this._LabelInputAction, 0, 2);
            this._TableLayoutPanel10.Controls.Add(this._LabelGriph, 2, 1);
            this._TableLayoutPanel10.Controls.Add(this._LabelName, 0, 0);
            this._TableLayoutPanel10.Controls.Add(this._TextBoxIndex, 3, 0);
            this._TableLayoutPanel10.Controls.Add(this._LabelTermStorage, 0, 1);
            this._TableLayoutPanel10.Controls.Add(this._LabelIndex, 2, 0);
            this._TableLayoutPanel10.Controls.Add(this._TextBoxLifeTime, 1, 1);
            this._TableLayoutPanel10.Controls.Add(this._DateTimeBegining, 1, 2);
            this._TableLayoutPanel10.Controls.Add(this._DateTimeEnding, 3, 2);
            this._TableLayoutPanel10.Controls.Add(this._LabelCompletion, 2, 2);
            this._TableLayoutPanel10.Name = "_TableLayoutPanel10";
            // 
            // _TableLayoutPanel3
            // 
            resources.ApplyResources(this._TableLayoutPanel3, "_TableLayoutPanel3");
            this._TableLayoutPanel3.Controls.Add(this._TextBoxNote, 1, 1);
            this._TableLayoutPanel3.Controls.Add(this._LabelArticles, 0, 0);
            this._TableLayoutPanel3.Controls.Add(this._TextBoxArticles, 0, 1);
            this._TableLayoutPanel3.Controls.Add(this._LabelNote, 2, 0);
            this._TableLayoutPanel3.Name = "_TableLayoutPanel3";
            // 
            // _TableLayoutPanel6
            // 
            resources.ApplyResources(this._TableLayoutPanel6, "_TableLayoutPanel6");
            this._TableLayoutPanel6.Controls.Add(this._CheckBoxRepeatable, 0, 1);
            this._TableLayoutPanel6.Controls.Add(this._CheckBoxRequiresArchiveStoring, 0, 0);
            this._TableLayoutPanel6.Controls.Add(this._LabelDateHandingOverArchive, 1, 0);
            this._TableLayoutPanel6.Controls.Add(this._DateTimeArchiveStoring, 2, 0);
            this._TableLayoutPanel6.Name = "_TableLayoutPanel6";
            // 
            // NomenclatureInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanel6);
            this.Controls.Add(this._TableLayoutPanel3);
            this.Controls.Add(this._TableLayoutPanel10);
            this.MinimumSize = new System.Drawing.Size(310, 205);
            this.Name = "NomenclatureInplaceForm";
            this._TableLayoutPanel10.ResumeLayout(false);
            this._TableLayoutPanel10.PerformLayout();
            this._TableLayoutPanel3.ResumeLayout(false);
            this._TableLayoutPanel3.PerformLayout();
            this._TableLayoutPanel6.ResumeLayout(false);
            this._TableLayoutPanel6.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label _LabelName;
        private System.Windows.Forms.TextBox _TextBoxName;
        private System.Windows.Forms.Label _LabelDateHandingOverArchive;
        private System.Windows.Forms.DateTimePicker _DateTimeArchiveStoring;
        private System.Windows.Forms.Label _LabelGriph;
        private System.Windows.Forms.TextBox _TextBoxGriph;
        private System.Windows.Forms.Label _LabelArticles;
        private System.Windows.Forms.TextBox _TextBoxArticles;
        private System.Windows.Forms.TextBox _TextBoxNote;
        private System.Windows.Forms.CheckBox _CheckBoxRequiresArchiveStoring;
        private System.Windows.Forms.Label _LabelNote;
        private System.Windows.Forms.TextBox _TextBoxLifeTime;
        private System.Windows.Forms.Label _LabelTermStorage;
        private System.Windows.Forms.TextBox _TextBoxIndex;
        private System.Windows.Forms.Label _LabelIndex;
        private System.Windows.Forms.CheckBox _CheckBoxRepeatable;
        private System.Windows.Forms.DateTimePicker _DateTimeEnding;
        private System.Windows.Forms.DateTimePicker _DateTimeBegining;
        private System.Windows.Forms.Label _LabelInputAction;
        private System.Windows.Forms.Label _LabelCompletion;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel9;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel10;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel6;
    }
}
