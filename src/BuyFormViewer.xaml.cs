/*
 * Shows a purchase prompt whose texts come from C.L. Clicking yes passes G.S.BuyLink_de to
 * Helper.CreateProcess and closes the window. Clicking no or the close button only closes it. A
 * portrait image is loaded only when the language is German.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using PritaNix;
using BelbeTia;

namespace TelmeRel
{
    /// <summary>
    /// Interaction logic for BuyFormViewer.xaml
    /// </summary>
    public partial class BuyFormViewer : Window
    {
        public BuyFormViewer()
        {
            InitializeComponent();

            Title = C.L.Buy_Title;
            m_infoText.Text = C.L.Buy_InfoText;
            m_yes.Title = C.L.Buy_YesTitle;
            m_yes.Info = C.L.Buy_YesText;
            m_no.Title = C.L.Buy_NoTitle;

            if (TelmeRel.Language.IsGermanStatic())
            {
                // create the image
                var image = new BitmapImage();
                // BeginInit and EndInit bracket the UriSource assignment, so the bitmap loads with
                // its source already set. The pack URI reads the image from the PritaNix
                // assembly's resources.
                image.BeginInit();
                image.UriSource = new Uri("pack://application:,,,/PritaNix;component/Images/portrait_v2.png");
                image.EndInit();

                // show the image
                imagePerson.Source = image;
            }
        }

        private void m_yes_MouseDown( object sender, MouseButtonEventArgs e )
        {
            // The link is opened before Close, so closing the window does not cut off the launch.
            Helper.CreateProcess( G.S.BuyLink_de );
            Close();
        }
        private void m_no_MouseDown( object sender, MouseButtonEventArgs e )
        {
            Close();
        }

        private void CloseWindow_OnClick( object sender, RoutedEventArgs e )
        {
            Close();
        }
    }
}
