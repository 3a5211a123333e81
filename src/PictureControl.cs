using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// Shows a picture from the database and, in edit mode, lets a new one be read from a file
    /// or pasted, or the picture be removed. It raises pictureEventHandler when the picture changes.
    /// </summary>
    public unsafe class PictureControl : UserControl
    {
        private readonly DatabaseManager database;
        private uint pictureId = ObjectId.InvalidId;
        private readonly PictureBox pictureBox;
        private readonly FlowLayoutPanel buttons;
        private bool selected;

        public event EventHandler pictureEventHandler;

        public PictureControl(DatabaseManager theDatabase)
        {
            database = theDatabase;
            pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(NewButton("New...", newBtn_Click));
            buttons.Controls.Add(NewButton("Paste", pasteBtn_Click));
            buttons.Controls.Add(NewButton("Remove", (sender, e) => SetPicture(ObjectId.InvalidId, true)));
            Controls.Add(pictureBox);
            Controls.Add(buttons);
            SetViewMode();
        }

        private static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        public void SetViewMode() => buttons.Visible = false;

        public void SetEditMode() => buttons.Visible = true;

        public uint PictureId() => pictureId;

        /// <summary>Writes the picture's id into the id given and returns it.</summary>
        public ObjectId PictureId(ObjectId id)
        {
            id.objectId = pictureId;
            return id;
        }

        public bool Selected() => selected;

        public void Unselect() => SetSelected(false);

        /// <summary>In a picture list: a click on the picture selects or unselects it, then raises Click.</summary>
        public void SetSelectable()
        {
            Padding = new Padding(4);
            pictureBox.Click += (sender, e) => { SetSelected(!selected); OnClick(e); };
        }

        private void SetSelected(bool value)
        {
            selected = value;
            BackColor = value ? SystemColors.Highlight : SystemColors.Control;
        }

        /// <summary>Shows the picture with this id (none: InvalidId); raises the event when asked.</summary>
        public void SetPicture(uint newPictureId, bool raiseEvent)
        {
            pictureId = newPictureId;
            PictureData picture = (PictureData)database.Database()->pictures.Data.FindObject(pictureId);
            Image old = pictureBox.Image;
            pictureBox.Image = picture == null || picture.imageData.Length == 0 ? null : Image.FromStream(new MemoryStream(picture.imageData));
            old?.Dispose();
            if (raiseEvent)
            {
                pictureEventHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Stores the image file as a new picture and shows it.</summary>
        private void AddPicture(byte[] imageData)
        {
            Picture picture = new Picture();
            picture.Data.imageData = imageData;
            database.AddPicture(&picture);
            SetPicture(picture.objectId.objectId, true);
            picture.Destruct();
        }

        public void newBtn_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Images|*.jpg;*.jpeg;*.png;*.gif;*.bmp|All files|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AddPicture(File.ReadAllBytes(dialog.FileName));
                }
            }
        }

        public void pasteBtn_Click(object sender, EventArgs e)
        {
            Image image = Clipboard.GetImage();
            if (image == null)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                AddPicture(stream.ToArray());
            }
        }
    }
}
