/*
 * Switches the main window between a narrow one-page layout and a wide two-page layout, flipping
 * the isSinglePageView flag each time it runs. Each branch locks the window to a fixed size and
 * swaps the background and segment images. It then repositions the controls, either through their
 * animator proxies or directly. When the window would run off the screen it is moved back into
 * view. If the match list is showing, its HTML is rebuilt for the new size on the main thread and
 * the current match is scrolled back into view.
 */
using System;
using System.Linq;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;
using PrivoLix.StyleGuard.Core;

using Ionic.Zip;
using Newtonsoft.Json;

namespace StyleGuard
{
    public partial class AppDelegate : NSObject, INSNibAwaking, IFileChooser
    {
        #region UI events

        #region TogglePage

        /// <summary>
        /// Several controls are moved by relative offsets from their current frames, so the layout
        /// stays consistent only while calls alternate collapse and expand from the two-page
        /// starting layout. The animate flag only decides whether frames are set through Animator
        /// proxies or directly; the target geometry is identical in both paths.
        /// </summary>
        private void TogglePage (bool animate)
        {
            // The flag is flipped first, so true below means the window is collapsing to one page
            // right now.
            isSinglePageView = !isSinglePageView;
            if (isSinglePageView) {
                // MaxSize and MinSize are set to the same value, which pins the window to exactly
                // 290 by 620 and stops user resizing.
                NSSize theSize = NSSize.NSMakeSize (290, 620);
                window.MaxSize = theSize;
                window.MinSize = theSize;
                windowView.BackgroundImageFileName = "bgBookRedSingleWhite.png";
                // The segment gets the double-page icon because, once collapsed, that segment's
                // action is to expand again.
                mainSegment.SetImageForSegment (Util.GetImage("main_double.png"), 0);

                // The off-screen test is taken before the resize, using the wide window's right
                // edge against the main screen frame's width.
                float screenWidth = (float)NSScreen.MainScreen.Frame.MaxX - (float)NSScreen.MainScreen.Frame.MinX;
                bool moveToCenter = false;
                if ((float)window.Frame.MaxX >= screenWidth) {
                    moveToCenter = true;
                }

                // The origin is kept, so the window shrinks or grows from its bottom-left corner.
                // The display argument is false and animate is passed through.
                window.SetFrameDisplayAnimate (NSRect.NSMakeRect (window.Frame.origin.x, window.Frame.origin.y, theSize.width, theSize.height), false, animate);

                if (animate) {
                    windowView.Animator.SetFrameSize (theSize);
                    // Close and minimize shift 10 points left on collapse and 10 right on expand,
                    // so a collapse followed by an expand cancels out.
                    btnClose.Animator.Frame = NSRect.NSMakeRect (btnClose.Frame.origin.x - 10, btnClose.Frame.origin.y, btnClose.Frame.size.width, btnClose.Frame.size.height);
                    btnMinimize.Animator.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x - 10, btnMinimize.Frame.origin.y, btnMinimize.Frame.size.width, btnMinimize.Frame.size.height);
                    // The progress view, status image and meter are chained left to right from the
                    // minimize button's new frame: 40 points after it, then 20, then 20. Each line
                    // therefore depends on the previous one having been set. The progress view is
                    // set directly even in the animated path.
                    progressView.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x + btnMinimize.Frame.size.width + 40, progressView.Frame.origin.y, progressView.Frame.size.width, progressView.Frame.size.height);
                    imgStatus.Animator.Frame = NSRect.NSMakeRect (progressView.Frame.origin.x + progressView.Frame.size.width + 20, imgStatus.Frame.origin.y, imgStatus.Frame.size.width, imgStatus.Frame.size.height);
                    progressMeter.Animator.Frame = NSRect.NSMakeRect (imgStatus.Frame.origin.x + imgStatus.Frame.size.width + 20, progressMeter.Frame.origin.y, progressMeter.Frame.size.width, progressMeter.Frame.size.height);

                    // Row height 8 here against 16 in the two-page layout halves the index table's
                    // rows to fit the shorter pane.
                    indexTable.RowHeight = 8;
                    imgBeta.Animator.IsHidden = true;
                    lblTitle.Animator.Frame = NSRect.NSMakeRect (38, 565, 208, 25);
                    // In one-page mode view1 sits above view2 in a single 250-wide column: 130
                    // high at y 435, then 380 high at y 50.
                    view1.Animator.Frame = NSRect.NSMakeRect (20, 435, 250, 130);
                    view2.Animator.Frame = NSRect.NSMakeRect (20, 50, 250, 380);
                    // The segment offsets, 24 and 40 points, are reversed exactly in the expand
                    // branch.
                    mainSegment.Animator.Frame = NSRect.NSMakeRect (mainSegment.Frame.origin.x - 24, mainSegment.Frame.origin.y, mainSegment.Frame.size.width, mainSegment.Frame.size.height);
                    viewSegment.Animator.Frame = NSRect.NSMakeRect (viewSegment.Frame.origin.x - 40, viewSegment.Frame.origin.y, viewSegment.Frame.size.width, viewSegment.Frame.size.height);
                } else {
                    windowView.SetFrameSize (theSize);
                    btnClose.Frame = NSRect.NSMakeRect (btnClose.Frame.origin.x - 10, btnClose.Frame.origin.y, btnClose.Frame.size.width, btnClose.Frame.size.height);
                    btnMinimize.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x - 10, btnMinimize.Frame.origin.y, btnMinimize.Frame.size.width, btnMinimize.Frame.size.height);
                    progressView.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x + btnMinimize.Frame.size.width + 40, progressView.Frame.origin.y, progressView.Frame.size.width, progressView.Frame.size.height);
                    imgStatus.Frame = NSRect.NSMakeRect (progressView.Frame.origin.x + progressView.Frame.size.width + 20, imgStatus.Frame.origin.y, imgStatus.Frame.size.width, imgStatus.Frame.size.height);
                    progressMeter.Frame = NSRect.NSMakeRect (imgStatus.Frame.origin.x + imgStatus.Frame.size.width + 20, progressMeter.Frame.origin.y, progressMeter.Frame.size.width, progressMeter.Frame.size.height);

                    indexTable.RowHeight = 8;
                    imgBeta.IsHidden = true;

                    lblTitle.Frame = NSRect.NSMakeRect (38, 565, 208, 25);
                    view1.Frame = NSRect.NSMakeRect (20, 435, 250, 130);
                    view2.Frame = NSRect.NSMakeRect (20, 50, 250, 380);
                    mainSegment.Frame = NSRect.NSMakeRect (mainSegment.Frame.origin.x - 24, mainSegment.Frame.origin.y, mainSegment.Frame.size.width, mainSegment.Frame.size.height);
                    viewSegment.Frame = NSRect.NSMakeRect (viewSegment.Frame.origin.x - 40, viewSegment.Frame.origin.y, viewSegment.Frame.size.width, viewSegment.Frame.size.height);
                }

                // Despite the flag's name, X places the window's right edge at the screen width
                // and only Y is centred. With a 1440 by 900 screen, X is 1440 - 290 = 1150 and Y
                // is (900 - 620) / 2 = 140.
                if (moveToCenter) {
                    float screenHeight = (float)NSScreen.MainScreen.Frame.MaxY - (float)NSScreen.MainScreen.Frame.MinY,
                        newWindowXPos = screenWidth - window.MaxSize.width,
                        newWindowYPos = (screenHeight - window.MaxSize.height) / 2;
                    window.SetFrameOrigin (new NSPoint (newWindowXPos, newWindowYPos));
                }

                // With no match list showing, the one-page layout is switched to view "0" through
                // HandleViewChange.
                if (!isMatchListVisible) {
                    HandleViewChange (new NSString("0"));
                }
            } else {
                // The two-page layout is 750 by 650, again pinned by equal MaxSize and MinSize.
                NSSize theSize = NSSize.NSMakeSize (750, 650);
                window.MaxSize = theSize;
                window.MinSize = theSize;
                windowView.BackgroundImageFileName = "bgbook1.png";
                mainSegment.SetImageForSegment (Util.GetImage("main_single.png"), 0);

                window.SetFrameDisplayAnimate (NSRect.NSMakeRect (window.Frame.origin.x, window.Frame.origin.y, theSize.width, theSize.height), false, animate);

                if (animate) {
                    windowView.Animator.SetFrameSize (theSize);
                    // These offsets are the exact inverse of the collapse branch, restoring close,
                    // minimize and both segments to their two-page positions.
                    btnClose.Animator.Frame = NSRect.NSMakeRect (btnClose.Frame.origin.x + 10, btnClose.Frame.origin.y, btnClose.Frame.size.width, btnClose.Frame.size.height);
                    btnMinimize.Animator.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x + 10, btnMinimize.Frame.origin.y, btnMinimize.Frame.size.width, btnMinimize.Frame.size.height);
                    progressView.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x + btnMinimize.Frame.size.width + 40, progressView.Frame.origin.y, progressView.Frame.size.width, progressView.Frame.size.height);
                    imgStatus.Animator.Frame = NSRect.NSMakeRect (progressView.Frame.origin.x + progressView.Frame.size.width + 20, imgStatus.Frame.origin.y, imgStatus.Frame.size.width, imgStatus.Frame.size.height);
                    progressMeter.Animator.Frame = NSRect.NSMakeRect (imgStatus.Frame.origin.x + imgStatus.Frame.size.width + 20, progressMeter.Frame.origin.y, progressMeter.Frame.size.width, progressMeter.Frame.size.height);

                    imgBeta.Animator.IsHidden = true;
                    indexTable.RowHeight = 16;
                    lblTitle.Animator.Frame = NSRect.NSMakeRect (49, 597, 245, 25);
                    // In two-page mode the panes sit side by side, each 306 by 543: view1 at x 31
                    // and view2 at x 414.
                    view1.Animator.Frame = NSRect.NSMakeRect (31, 53, 306, 543);
                    view2.Animator.Frame = NSRect.NSMakeRect (414, 53, 306, 543);
                    mainSegment.Animator.Frame = NSRect.NSMakeRect (mainSegment.Frame.origin.x + 24, mainSegment.Frame.origin.y, mainSegment.Frame.size.width, mainSegment.Frame.size.height);
                    viewSegment.Animator.Frame = NSRect.NSMakeRect (viewSegment.Frame.origin.x + 40, viewSegment.Frame.origin.y, viewSegment.Frame.size.width, viewSegment.Frame.size.height);
                } else {
                    windowView.SetFrameSize (theSize);
                    btnClose.Frame = NSRect.NSMakeRect (btnClose.Frame.origin.x + 10, btnClose.Frame.origin.y, btnClose.Frame.size.width, btnClose.Frame.size.height);
                    btnMinimize.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x + 10, btnMinimize.Frame.origin.y, btnMinimize.Frame.size.width, btnMinimize.Frame.size.height);
                    progressView.Frame = NSRect.NSMakeRect (btnMinimize.Frame.origin.x + btnMinimize.Frame.size.width + 40, progressView.Frame.origin.y, progressView.Frame.size.width, progressView.Frame.size.height);
                    imgStatus.Frame = NSRect.NSMakeRect (progressView.Frame.origin.x + progressView.Frame.size.width + 20, imgStatus.Frame.origin.y, imgStatus.Frame.size.width, imgStatus.Frame.size.height);
                    progressMeter.Frame = NSRect.NSMakeRect (imgStatus.Frame.origin.x + imgStatus.Frame.size.width + 20, progressMeter.Frame.origin.y, progressMeter.Frame.size.width, progressMeter.Frame.size.height);

                    imgBeta.IsHidden = true;
                    indexTable.RowHeight = 16;
                    lblTitle.Frame = NSRect.NSMakeRect (49, 597, 245, 25);
                    view1.Frame = NSRect.NSMakeRect (31, 53, 306, 543);
                    view2.Frame = NSRect.NSMakeRect (414, 53, 306, 543);
                    mainSegment.Frame = NSRect.NSMakeRect (mainSegment.Frame.origin.x + 24, mainSegment.Frame.origin.y, mainSegment.Frame.size.width, mainSegment.Frame.size.height);
                    viewSegment.Frame = NSRect.NSMakeRect (viewSegment.Frame.origin.x + 40, viewSegment.Frame.origin.y, viewSegment.Frame.size.width, viewSegment.Frame.size.height);
                }

                // Unlike the collapse branch, this check runs after the resize and uses a strict
                // greater-than. It therefore catches the case where growing to 750 wide pushes the
                // right edge past the screen.
                float screenWidth = (float)NSScreen.MainScreen.Frame.MaxX - (float)NSScreen.MainScreen.Frame.MinX;

                if ((float)window.Frame.MaxX > screenWidth) {
                    // The same placement as above for the wide size: on a 1440 by 900 screen, X is
                    // 1440 - 750 = 690 and Y is (900 - 650) / 2 = 125.
                    float screenHeight = (float)NSScreen.MainScreen.Frame.MaxY - (float)NSScreen.MainScreen.Frame.MinY,
                    newWindowXPos = screenWidth - window.MaxSize.width,
                    newWindowYPos = (screenHeight - window.MaxSize.height) / 2;

                    window.SetFrameOrigin (new NSPoint (newWindowXPos, newWindowYPos));
                }
            }

            // The match view HTML is regenerated after every toggle because its layout depends on
            // the new window size.
            if (isMatchListVisible) {
                NSString matchHtml = (NSString)CreateMatchViewHtml(true);
                // Waiting until done means the HTML is already shown before the scroll below runs,
                // so the scroll targets the new content.
                PerformSelectorOnMainThreadWithObjectWaitUntilDone (ObjectiveCRuntime.Selector ("ShowMatchHtml:"), matchHtml, true);
                // Scrolling is skipped when arrMatches is empty, since there is no match to bring
                // into view.
                if (0 < arrMatches.Count) {
                    ScrollVisibleMatchIntoView ();
                }
            }
        }

        #endregion

        #endregion
    }
}
