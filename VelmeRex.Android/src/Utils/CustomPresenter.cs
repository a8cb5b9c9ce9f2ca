/*
 * Presents each view model by reading its RequestedPresentation attribute and starting the intent
 * MvvmCross builds for the request. When the attribute asks for it, the existing task is cleared
 * first.
 */
using System;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using VelmeRex.Core.Infrastructure;
using System.Linq;

namespace VelmeRex.Android.Utils
{
    class CustomPresenter : MvxAndroidViewPresenter
    {
        public CustomPresenter ()
        {

        }
            public override void Show(MvxViewModelRequest request)
            {

            var viewModelType = request.ViewModelType;
            // The attribute lookup includes inherited attributes. A view model without the
            // attribute throws ArgumentNullException, so every view model shown through this
            // presenter needs one.
            var presentation = viewModelType.GetCustomAttributes(typeof(RequestedPresentation), true).FirstOrDefault() as RequestedPresentation;

            if (presentation == null)
                throw new ArgumentNullException();



            var intent = CreateIntentForRequest(request);
            if (presentation.ClearHistory)
            {
                // SetFlags replaces any flags already on the intent. NewTask with ClearTask
                // empties the back stack, so the new activity becomes the only one in the task.
                intent.SetFlags(global::Android.Content.ActivityFlags.NewTask | global::Android.Content.ActivityFlags.ClearTask);
            }


                this.Show(intent);





            }
            
        }


    }
