/*
 * Makes a PasswordBox's Password bindable through attached properties. BindPassword turns the
 * subscription to PasswordChanged on and off. BoundPassword holds the bindable copy of the text.
 * The private UpdatingPassword flag marks a change that came from the box itself. When the user
 * types, HandlePasswordChanged raises the flag and copies the text into BoundPassword;
 * OnBoundPasswordChanged then sees the flag and leaves the box alone. When the source changes
 * BoundPassword, the flag is down, so the new text is written into the box.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenteDex.Framework.Infra.Security.Controls
{
    public static class PasswordBoxAssistant
    {
        /// <summary>
        /// The metadata does not bind two-way by default, so a binding needs Mode=TwoWay for typed
        /// text to reach the source.
        /// </summary>
        public static readonly DependencyProperty BoundPassword =
            DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(PasswordBoxAssistant), new FrameworkPropertyMetadata(string.Empty, OnBoundPasswordChanged));

        public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached("BindPassword", typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false, OnBindPasswordChanged));

        private static readonly DependencyProperty UpdatingPassword =
            DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(PasswordBoxAssistant));

        static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            var box = d as PasswordBox;


            // Changes to BoundPassword are ignored unless BindPassword is true on this box.
            if(box == null || !GetBindPassword(d))
            {
                return;
            }


            // Detached while box.Password is set, so that write does not raise
            // HandlePasswordChanged and feed the value straight back.
            box.PasswordChanged -= HandlePasswordChanged;

            var newPassword = (string)e.NewValue;

            // When the change came from the box itself, the box already holds this text and is not
            // written again.
            if(!GetUpdatingPassword(box))
            {
                box.Password = newPassword;
            }


            box.PasswordChanged += HandlePasswordChanged;
        }

        private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {

            var box = dp as PasswordBox;


            if(box == null)
            {
                return;
            }


            var wasBound = (bool)e.OldValue;

            var needToBind = (bool)e.NewValue;


            // Going from true to false only unsubscribes, and going from false to true only
            // subscribes, so the handler is attached at most once.
            if(wasBound)
            {
                box.PasswordChanged -= HandlePasswordChanged;
            }

            if(needToBind)
            {
                box.PasswordChanged += HandlePasswordChanged;
            }
        }

        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = sender as PasswordBox;


            // The flag is up during SetBoundPassword, so the OnBoundPasswordChanged it triggers
            // skips writing back, and is cleared afterwards.
            SetUpdatingPassword(box, true);

            SetBoundPassword(box, box.Password);

            SetUpdatingPassword(box, false);
        }

        public static void SetBindPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(BindPassword, value);
        }


        public static bool GetBindPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(BindPassword);
        }



        public static string GetBoundPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject dp, string value)
        {
            dp.SetValue(BoundPassword, value);
        }



        private static bool GetUpdatingPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingPassword);
        }

        private static void SetUpdatingPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingPassword, value);
        }
    }
}
