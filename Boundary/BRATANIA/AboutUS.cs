/*
 * Shows an About dialog whose captions are filled from the executing assembly's attributes. The
 * constructor runs InitializeComponent first, so the resource captions exist before each one is
 * formatted with the value of an accessor from the region below. Load then creates a
 * ClsFormProcess2 for the form. Each accessor reads its attribute again on every call and returns
 * an empty string when the attribute is absent. The title instead falls back to the file name, and
 * the version comes from the assembly name.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Boundary.BRATANIA
{
    /// <summary>
    /// 关于窗体：显示程序的产品名称、版本、版权、公司和说明，均取自程序集属性。
    /// frmMain1 and frmASSETMain create it with new AboutUS() and ShowDialog() it.
    /// </summary>
    public partial class AboutUS : Form
    {
        private ClsFormProcess2 pClsFormProcess;

        public AboutUS()
        {
            InitializeComponent();
            // The captions in the resources are format strings: "{0}" takes the attribute value.
            this.Text = String.Format(this.Text, AssemblyTitle);
            this.labelProductName.Text = String.Format(this.labelProductName.Text, AssemblyProduct);
            this.labelVersion.Text = String.Format(this.labelVersion.Text, AssemblyVersion);
            this.labelCopyright.Text = String.Format(this.labelCopyright.Text, AssemblyCopyright);
            this.labelCompanyName.Text = String.Format(this.labelCompanyName.Text, AssemblyCompany);
            // The description is used as it is, not as a format string, so braces in it are shown
            // literally.
            this.textBoxDescription.Text = AssemblyDescription;
        }

        private void AboutUS_Load(object sender, EventArgs e)
        {
            // The null check keeps a second Load from creating another ClsFormProcess2.
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // okButton is also the AcceptButton and the CancelButton and carries DialogResult.OK,
            // so Enter and Esc close the dialog the same way as a click.
            this.Close();
        }

        #region 程序集属性访问器

        /// <summary>
        /// 程序标题；没有标题属性时取程序文件名
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // GetExecutingAssembly returns the assembly that holds AboutUS, which may differ
                // from the program's entry assembly; the same holds for every accessor below.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // A title attribute holding an empty string counts as missing.
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// 程序版本
        /// </summary>
        public string AssemblyVersion
        {
            get
            {
                // Version.ToString gives all four parts, e.g. 1.2.0.0.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// 程序说明
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // A missing product attribute leaves the label with its caption text and an empty
                // gap where {0} was.
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// 版权
        /// </summary>
        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion
    }
}
