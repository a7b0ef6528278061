/*
 * Fills the welcome page with its images and product details, and opens the site or forum address
 * when its link is clicked. The constructor asks GetProductInfo for the name, site and forum, and
 * changes a control only when the value is not blank, so designer values otherwise stay. The site
 * address is kept in its link's Text and the forum address in its link's Tag, where the click
 * handlers read them back.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.Administrator.Home
{
    /// <summary>
    /// Страница с приветсвием.
    /// </summary>
    public partial class HomePageControl : Dravodor.AdministratorWizard.UI.Home.BaseHomePageControl
    {
        public HomePageControl()
        {
            InitializeComponent();

            // устанавливаем картинки
            _SitePictureBox.Image = Resources.Site;
            _ForumPictureBox.Image = Resources.Forum;

            _LogoPictureBox.Image = Resources.Logo;

            // название продукта
            string productName = Dravodor.JalmeZo.ApplicationServer.ProductName.GetProductInfo(null, ProductInfoFields.ProductName);
            if (!string.IsNullOrWhiteSpace(productName))
            {
                // The name fills the pattern's {0}; a placeholder above {0} in the resource would
                // make string.Format throw here.
                _ProductNameLabel.Text = string.Format(Resources.ProductNamePattern, productName);
            }

            // адрес сайта
            string site = Dravodor.JalmeZo.ApplicationServer.ProductName.GetProductInfo(null, ProductInfoFields.ProductSite);
            if (!string.IsNullOrWhiteSpace(site))
            {
                _SiteLinkLabel.Text = site;
            }

            // адрес форума
            string forum = Dravodor.JalmeZo.ApplicationServer.ProductName.GetProductInfo(null, ProductInfoFields.ProductForum);
            if (!string.IsNullOrWhiteSpace(forum))
            {
                // The forum address goes into Tag, not Text, so the label keeps its designer
                // caption while the click handler still finds the address.
                _ForumLinkLabel.Tag = forum;
            }

            _SiteLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_SiteLinkLabel_LinkClicked);
            _ForumLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_ForumLinkLabel_LinkClicked);
        }

        void _SiteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The label text is passed to Process.Start as it is; any exception is caught and
                // dropped, so a failed launch shows nothing.
                Process.Start(_SiteLinkLabel.Text);
            }
            catch (Exception)
            {
            }
        }
        void _ForumLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                String defaultForum = "http://community.example/forum/viewforum.php?f=8";

                string url = _ForumLinkLabel.Tag as string;
                // A null, empty or whitespace Tag, as when GetProductInfo returned a blank forum,
                // falls back to the built-in address.
                if (string.IsNullOrWhiteSpace(url))
                {
                    url = defaultForum;
                }

                Process.Start(url);
            }
            catch (Exception)
            {
            }
        }

    }
}
