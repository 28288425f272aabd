using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GartaVio.Views
{
    /// <summary>
    /// A number field between a minus and a plus button that step it by StepIncrement, never
    /// below 0. NumberChanged tells of every change, typed or stepped, with the new text.
    /// </summary>
    public class NumberStepper : LinearLayout
    {
        private readonly Button _minusButton;
        private readonly Button _plusButton;
        private readonly EditText _numberText;

        public event Action<string> NumberChanged;

        /// <summary>
        /// Session minutes go in steps of 15 unless the screen sets another step.
        /// </summary>
        public int StepIncrement { get; set; } = 15;

        public NumberStepper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.NumberStepper, this, true);
            _minusButton = FindViewById<Button>(Resource.Id.numberStepperMinus);
            _numberText = FindViewById<EditText>(Resource.Id.numberStepperValue);
            _plusButton = FindViewById<Button>(Resource.Id.numberStepperPlus);

            _minusButton.Click += (s, e) => Step(-StepIncrement);
            _plusButton.Click += (s, e) => Step(StepIncrement);
            _numberText.TextChanged += (s, e) => NumberChanged?.Invoke(NumberValue);
        }

        public string NumberValue
        {
            get => _numberText.Text;
            set => _numberText.Text = value;
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                _minusButton.Enabled = _plusButton.Enabled = _numberText.Enabled = value;
            }
        }

        /// <summary>
        /// An empty or unreadable field steps from 0.
        /// </summary>
        private void Step(int by)
        {
            int.TryParse(NumberValue, out var number);
            NumberValue = Math.Max(0, number + by).ToString();
        }
    }
}
