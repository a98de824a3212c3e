/*
 * Defines two progress bars that look up their template parts by name in OnApplyTemplate and start
 * new storyboards on each value change. RocketProgressBar treats Value as a percentage. It moves
 * an element along a layout path, shrinks it from 70 upward, and then grows a fill element. When a
 * value of exactly 100 finishes animating, it raises a bubbling Completed event. ProgressBarEx
 * only widens its indicator to the same fraction of the track. A value change made before the
 * template is applied produces no animation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Update.Entry.Controls
{
    public class RocketProgressBar : ProgressBar
    {
        /// <summary>
        /// A bubbling routed event raised after the path animation for Value 100 ends. Handlers
        /// attach through the Completed wrapper below.
        /// </summary>
        public static readonly RoutedEvent CompletedEvent = EventManager.RegisterRoutedEvent(
            "Completed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RocketProgressBar));

        /// <summary>
        /// Each of these is null when the template has no element of that name or the element isn't
        /// a FrameworkElement.
        /// </summary>
        private FrameworkElement Indicator;
        private FrameworkElement Track;
        private FrameworkElement PathListBox;
        private FrameworkElement FillBack;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Indicator = Template.FindName("PART_Indicator", this) as FrameworkElement;
            Track = Template.FindName("PART_Track", this) as FrameworkElement;
            PathListBox = Template.FindName("pathListBox", this) as FrameworkElement;
            FillBack = Template.FindName("fillBack", this) as FrameworkElement;
            this.Loaded += new RoutedEventHandler(RocketProgressBar_Loaded);
        }

        public event RoutedEventHandler Completed
        {
            add { this.AddHandler(CompletedEvent, value); }
            remove { this.RemoveHandler(CompletedEvent, value); }
        }

        private void RocketProgressBar_Loaded(object sender, RoutedEventArgs e)
        {
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            // Only Track is checked here, but the rocket animation itself targets PathListBox and
            // FillBack.
            if (Track != null)
            {
                AnimateRocket();
            }
        }

        /// <summary>
        /// Animates the indicator Width over 0.2 s to Value/100 of the track's current ActualWidth.
        /// For example, Value 40 on a 300-pixel track gives 120.
        /// </summary>
        private void AnimateIndicatorWidth()
        {
            var percent = this.Value / 100;
            var TrackWidth = Track.ActualWidth * percent;
            var SB = new Storyboard();
            var widthAnimation = new DoubleAnimationUsingKeyFrames();
            widthAnimation.KeyFrames.Add(new EasingDoubleKeyFrame()
            {
                Value = TrackWidth,
                KeyTime = TimeSpan.FromSeconds(0.2)
            });
            SB.Children.Add(widthAnimation);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(FrameworkElement.WidthProperty));
            Storyboard.SetTarget(widthAnimation, Indicator);
            SB.Begin();
        }
        private void AnimateRocket()
        {
            // Example: Value 80 gives 0.8, so the fill height goes to 160, the path start to 0.8,
            // and both scales to (1 − 0.8) × 3 = 0.6. Value 100 drives the scales to 0.
            var percent = this.Value / 100;

            var StoryboardFillBack = new Storyboard();
            // Fill height is twice the Value. This storyboard is only built here and is begun in
            // the Completed handler below.
            BuildDoubleKeyFrames(StoryboardFillBack, FillBack, new PropertyPath(FrameworkElement.HeightProperty), BuildKeyFrame(percent * 200, 0.5));

            var StoryBoard = new Storyboard();
            BuildDoubleKeyFrames(StoryBoard, PathListBox, new PropertyPath("(ec:PathListBox.LayoutPaths)[0].(ec:LayoutPath.Start)"), BuildKeyFrame(percent, 0.5));

            // From 70 upward, the scale shrinks in a straight line: 70 gives 0.9, 85 gives 0.45
            // and 100 gives 0. Below 70, the scale isn't animated.
            if (Value >= 70)
            {
                BuildDoubleKeyFrames(StoryBoard, PathListBox, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)"), BuildKeyFrame((1 - percent) * 3, 0.5));
                BuildDoubleKeyFrames(StoryBoard, PathListBox, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)"), BuildKeyFrame((1 - percent) * 3, 0.5));
            }

            // The two storyboards are chained, so the fill starts 0.5 s after the path animation
            // ends. Completed is raised only when percent is exactly 1, which means Value is
            // exactly 100.
            StoryBoard.Completed += new EventHandler((sender, e) =>
            {
                StoryboardFillBack?.Begin();
                if (percent == 1 && CompletedEvent != null)
                {
                    RoutedEventArgs newEventArgs = new RoutedEventArgs(CompletedEvent, this);
                    this.RaiseEvent(newEventArgs);
                }
            });
            StoryBoard.Begin();

           

        }

        /// <summary>
        /// Adds a 0.5 s animation of the layout path start to the given fraction, aimed at
        /// PathListBox, to the given storyboard. It does not begin the storyboard.
        /// </summary>
        private void BuildKeyFrames(double percent, Storyboard Storyboard)
        {
            var StartAni = new DoubleAnimationUsingKeyFrames();
            StartAni.KeyFrames.Add(new EasingDoubleKeyFrame()
            {
                Value = percent,
                KeyTime = TimeSpan.FromSeconds(0.5)
            });
            Storyboard.Children.Add(StartAni);
            Storyboard.SetTargetProperty(StartAni, new PropertyPath("(ec:PathListBox.LayoutPaths)[0].(ec:LayoutPath.Start)"));
            Storyboard.SetTarget(StartAni, PathListBox);
        }

        /// <summary>
        /// Puts all the given frames into one keyframe animation, aims it at propertyPath on
        /// target, and adds it to the storyboard. Starting the storyboard is left to the caller.
        /// </summary>
        private DoubleAnimationUsingKeyFrames BuildDoubleKeyFrames(Storyboard Storyboard, FrameworkElement target, PropertyPath propertyPath, params EasingDoubleKeyFrame[] frames)
        {
            DoubleAnimationUsingKeyFrames DoubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            frames.ToList().ForEach(frame =>
            DoubleAnimationUsingKeyFrames.KeyFrames.Add(frame)
            );

            Storyboard.SetTargetProperty(DoubleAnimationUsingKeyFrames, propertyPath);
            Storyboard.SetTarget(DoubleAnimationUsingKeyFrames, target);
            Storyboard.Children.Add(DoubleAnimationUsingKeyFrames);

            return DoubleAnimationUsingKeyFrames;
        }

        /// <summary>
        /// The key time counts seconds from the start of the storyboard. It defaults to 0.3 s, but
        /// every call in AnimateRocket passes 0.5.
        /// </summary>
        private EasingDoubleKeyFrame BuildKeyFrame(double value, double time = 0.3)
        {
            return new EasingDoubleKeyFrame()
            {
                Value = value,
                KeyTime = TimeSpan.FromSeconds(time)
            };
        }
    }

    public class ProgressBarEx : ProgressBar
    {
        private FrameworkElement Indicator;
        private FrameworkElement Track;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Indicator = Template.FindName("PART_Indicator", this) as FrameworkElement;
            Track = Template.FindName("PART_Track", this) as FrameworkElement;
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            if (Track != null)
            {
                AnimateIndicatorWidth();            
            }
        }

        /// <summary>
        /// Value is divided by 100 whatever Maximum is set to, and the width is read from the track
        /// at each change. Value 50 on a 400-pixel track animates to 200 over 0.5 s, and a track
        /// not yet laid out gives 0.
        /// </summary>
        private void AnimateIndicatorWidth()
        {
            var percent = this.Value / 100;
            var TrackWidth = Track.ActualWidth * percent;
            var SB = new Storyboard();
            var widthAnimation = new DoubleAnimationUsingKeyFrames();
            widthAnimation.KeyFrames.Add(new EasingDoubleKeyFrame()
            {
                Value = TrackWidth,
                KeyTime = TimeSpan.FromSeconds(0.5)
            });
            SB.Children.Add(widthAnimation);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(FrameworkElement.WidthProperty));
            Storyboard.SetTarget(widthAnimation, Indicator);
            SB.Begin();
        }
    }
}
