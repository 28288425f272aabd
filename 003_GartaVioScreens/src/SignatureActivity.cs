/*
 * Hosts SignatureFragment in a landscape activity and builds the fragment from the starting
 * intent's extras. It also provides push and pop navigation for fragments in its single container.
 */
using Android.App;
using Android.OS;
using Android.Views;
using GartaVio.Interfaces;

namespace GartaVio.Screens
{
    [Activity(Label ="", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class SignatureActivity : AndroidX.AppCompat.App.AppCompatActivity, INavigationController
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.generic_activity);

            var fm = SupportFragmentManager;
            AndroidX.Fragment.App.Fragment fragment = fm.FindFragmentById(Resource.Id.generic_activity_fragment);
            
            // After a recreation the restored fragment is already in the container, so a new one
            // is created only the first time. Missing string extras arrive as null, and a missing
            // ExtraNSiteID as 0.
            if (fragment == null)
            {
                fragment = SignatureFragment.SignatureFragmentInstance(Intent.GetStringExtra(SignatureFragment.ExtraSignature), Intent.GetStringExtra(SignatureFragment.ExtraDisplayText),
                    Intent.GetStringExtra(SignatureFragment.ExtraTitleOfSigner), Intent.GetStringExtra(SignatureFragment.ExtraLocation), Intent.GetStringExtra(SignatureFragment.ExtraSignerId), Intent.GetStringExtra(SignatureFragment.ExtraDOS), Intent.GetStringExtra(SignatureFragment.ExtraStdID), Intent.GetStringExtra(SignatureFragment.ExtraSiteID), Intent.GetStringExtra(SignatureFragment.ExtraSigType),Intent.GetStringExtra(SignatureFragment.ExtraSignatureID), Intent.GetIntExtra(SignatureFragment.ExtraNSiteID,0));

                fm.BeginTransaction()
                    .Add(Resource.Id.generic_activity_fragment, fragment)
                    .Commit();
            }


        }


        /// <summary>
        /// Replaces the container's fragment with a fade. When addToStack is true the change goes
        /// on the back stack under tag, so Back restores the previous fragment.
        /// </summary>
        public void PushFragment(AndroidX.Fragment.App.Fragment fragment, bool addToStack = true, string tag = null)
        {
            AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();

            transaction.SetCustomAnimations(Android.Resource.Animator.FadeIn, Android.Resource.Animator.FadeOut);


            transaction.Replace(Resource.Id.generic_activity_fragment, fragment);




            if (addToStack)
                transaction.AddToBackStack(tag);
            transaction.Commit();
        }

        public void PopFragment(string tag = null)
        {

            if (!string.IsNullOrEmpty(tag))
            {
                // Pops every entry above the one with this tag. Flag 0 leaves the tagged entry
                // itself on the stack.
                SupportFragmentManager.PopBackStack(tag, 0);
            }

            else
                SupportFragmentManager.PopBackStack();



        }
    }
}
