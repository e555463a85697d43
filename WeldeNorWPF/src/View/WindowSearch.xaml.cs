/*
 * Runs a search dialog that marks pads, traces and parts whose comment, refdes, X2, silkscreen,
 * part or net name values match the typed text, or that jumps to typed X Y coordinates. The Search
 * button, Enter and a pick in the clipboard-filled list all call HandleSearchCommentsAttribute. It
 * calls Gf.Unmark, clears selectedPads and currentIndex, runs the searches the check boxes enable,
 * then stores the found pads and calls UpdateDialogButtons. Forward and Back move currentIndex
 * through selectedPads, and UpdateDialogButtons jumps to that pad. Search All runs the enabled
 * searches for each list item and puts the items not found on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WeldeNor;

namespace WeldeNorHelper.View
{
    /// <summary>
    /// Interaction logic for WindowSearch.xaml
    /// </summary>
    public partial class WindowSearch : Window
    {
        /// <summary>
        /// The three states pick the search box color in tbSearchColor: white, the found brush or
        /// the not-found brush.
        /// </summary>
        private enum SearchResult { Empty, Found, NotFound}

        /// <summary>
        /// Index into selectedPads of the pad shown now; each single search resets it to 0, and the
        /// Forward and Back buttons move it by one.
        /// </summary>
        private int currentIndex ;
        /// <summary>
        /// Pads the Forward and Back buttons step through. The comment search appends to it, and a
        /// single search then replaces it with the pads of the part layer group.
        /// </summary>
        private List<PadInfo> selectedPads = new List<PadInfo>();

        public WindowSearch()
        {
            InitializeComponent();
            WPFUtility.SetWindowParentAsGC(this);
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            HandleSearchCommentsAttribute(tbSearch.Text);
        }

        /// <summary>
        /// Called after every search and every step. It sets the count label, enables Forward only
        /// below the last index and Back only above 0, then jumps to the current pad. With 3 pads,
        /// index 0 enables only Forward and index 2 only Back; with no pads, both are off and no
        /// jump happens.
        /// </summary>
        private void UpdateDialogButtons()
        {
            lblTotalofSelected.Content = selectedPads.Count.ToString();
            if (selectedPads.Count > 0)
            {
                //set enable False for first/last item
                if (currentIndex < selectedPads.Count - 1)
                {
                    btnForward.IsEnabled = true;
                }
                else
                {
                    btnForward.IsEnabled = false;
                }
                if (currentIndex == 0)
                {
                    btnReverse.IsEnabled = false;
                }
                else
                {
                    btnReverse.IsEnabled = true;
                }
                if (currentIndex >= 0)
                {
                    JumptoLocation();
                }
            }
            else
            {
                btnForward.IsEnabled = false;
                btnReverse.IsEnabled = false;
            }

            // The color follows Gf.GCBNumMarked, not selectedPads, so it can show found while the
            // list is empty; white is used only when that count is zero and the box is empty.
            if (Gf.GCBNumMarked > 0)
                tbSearchColor(SearchResult.Found);
            else if (tbSearch.Text.ISNullOrEmpty())
                tbSearchColor(SearchResult.Empty);
            else
                tbSearchColor(SearchResult.NotFound);
        }

        /// <summary>
        /// turn serach panel to color indicating search result
        /// </summary>
        /// <param name="result"></param>
        private void tbSearchColor(SearchResult result)
        {
            // Brushes are looked up in this window's own Resources; a missing key, or a value that
            // is not a Brush, gives a null Background.
            switch (result)
            {
                case SearchResult.Found:
                    tbSearch.Background = Resources["ColorSearchFound"] as System.Windows.Media.Brush;
                    break;
                case SearchResult.NotFound:
                    tbSearch.Background = Resources["ColorSearchNotFound"] as System.Windows.Media.Brush;
                    break;
                case SearchResult.Empty:
                    tbSearch.Background = System.Windows.Media.Brushes.White;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Order of work: reset, then either the X Y jump or the enabled searches (comment, X2,
        /// silkscreen, part, net name), each adding marks to the same shared state, then the jump,
        /// the list refresh, the redisplay and the zoom.
        /// </summary>
        private void HandleSearchCommentsAttribute(string text)
        {
            // Part layer group used by the comment, X2 and net name searches, and used afterward
            // to collect the pads for the list.
            ELayerGroup lgPart = new ELayerGroup(new LayerGroupTokenBuilder(LayerGroupToken.LayerPart).ToStringAND());
            // The reset happens before either mode, so list entries from the previous search do
            // not carry into this one; UpdateDialogButtons starts from currentIndex 0.
            Gf.Unmark();
            selectedPads.Clear();
            currentIndex = 0;
            StringBuilder sb = new StringBuilder();

            // In X Y mode the text must split into exactly two tokens; empty entries from repeated
            // or trailing separators are dropped, so "1.5, 2.0" and "1.5  2.0" jump there too.
            if (cbXY.IsChecked.GetValueOrDefault())
            {
                var strArray = text.Split(new char[] { '\t', ' ',',' }, StringSplitOptions.RemoveEmptyEntries);

                //pattern X Y; a token that does not parse counts as not found.
                double x = 0;
                double y = 0;
                // For "10 20" both tokens parse, and the crosshair is carried to 10, 20 and the
                // display is shown there. "10 20 30" has three tokens and "10 abc" fails to parse,
                // so both are reported not found.
                if (strArray.Length == 2 && double.TryParse(strArray[0], out x) && double.TryParse(strArray[1], out y))
                {
                    tbSearchColor(SearchResult.Found);
                    // CarryCrosshair is switched on only around the jump and switched off again
                    // before the display calls.
                    Gf.CarryCrosshair(true);
                    Gf.JumpXY(x.ToEDistance(), y.ToEDistance());
                    Gf.CarryCrosshair(false);
                    Gf.DisplayThisLocation(x, y);
                    Gf.RedisplayGraphicsWindow();
                    return;
                }
                else
                {
                    tbSearchColor(SearchResult.NotFound);
                }
                return;
            }

            // An unfinished or invalid pattern finds nothing, as no search can run with it.
            if (cbRegEx.IsChecked.GetValueOrDefault())
            {
                try { new Regex(text); }
                catch (ArgumentException) { UpdateDialogButtons(); return; }
            }

            // The searches do not exclude each other: each enabled box adds its own marks. Of the
            // searches called here, only the comment search adds to selectedPads.
            if (cbCommentAttribute.IsChecked.GetValueOrDefault())
            {
                SearchCommentAndMark(lgPart, text, cbExact.IsChecked.GetValueOrDefault(),cbRegEx.IsChecked.GetValueOrDefault());
            }
            if (cbIncludeX2.IsChecked.GetValueOrDefault())
            {
                SearchX2AttribAndMark(lgPart, text,cbExact.IsChecked.GetValueOrDefault(),cbRegEx.IsChecked.GetValueOrDefault()); //search X2 attribute
            }
            if (cbIncludeSilkScreenAttribute.IsChecked.GetValueOrDefault())
            {
                // Silkscreen attributes are searched in a separate group built from both the part
                // and silkscreen tokens, and only when that group has layers.
                var lgAssyRefDes = new ELayerGroup(new LayerGroupTokenBuilder(LayerGroupToken.LayerPart, LayerGroupToken.LayerSilkScreen).ToStringAND());
                if (lgAssyRefDes.Count>0)
                {
                    SearchSilkScreenAttribAndMark(lgAssyRefDes, text,cbExact.IsChecked.GetValueOrDefault(),cbRegEx.IsChecked.GetValueOrDefault());
                }              
            }
            if (cbIncludePart.IsChecked.GetValueOrDefault())
            {
                // A fresh part group is built for the part search, which is skipped when the group
                // has no layers.
                ELayerGroup lg = new ELayerGroup(new LayerGroupTokenBuilder(LayerGroupToken.LayerPart).ToStringAND());
                if (lg.Count >0)
                {
                    SearchPartLayerAndMark(lg, text,cbExact.IsChecked.GetValueOrDefault(),cbRegEx.IsChecked.GetValueOrDefault());
                }
            }

            //search netname
            if (cbIncludeNetName.IsChecked.GetValueOrDefault())
            {
                // Net names are matched on the trimmed text even in regex mode, while the other
                // regex searches get the text untrimmed.
                lgPart.SelectNetName(text.Trim(), false,cbRegEx.IsChecked.GetValueOrDefault());

            }


            //If Pad_refdes, first '.' separate Refdes from Pin. i.e. U1.23
            string sRefdes = "";
            short sPin = 0;
            bool IsBadNumFormat = false;
            // Text in refdes.pin form, like "U1.23", is split at the dot only when part search is
            // on and Gf.GCBNumMarkedPartsAndPads is above zero. "U1.2.3" splits into three pieces
            // and sets nothing.
            if (cbIncludePart.IsChecked.GetValueOrDefault())
            {
                if (Gf.GCBNumMarkedPartsAndPads > 0)
                {
                    var strArray = text.Split(new char[] { '.' });
                    if (strArray.Length == 2)
                    {
                        sRefdes = strArray[0];
                        // For "U1.A" the parse fails, sPin stays 0 and IsBadNumFormat is set,
                        // which sends the jump to part U1 with pin 0. For "U1.23" the flag stays
                        // false, and the first pad in pads is used instead.
                        if (!short.TryParse(strArray[1], out sPin))
                        {
                            IsBadNumFormat = true;
                        }
                    }
                }
            }

            var pads = lgPart.GetPads(true);

            if (IsBadNumFormat)
            {
                Gf.JumpPart(sRefdes, sPin);
            }
            else if (pads.Count > 0)
            {
                pads.First().JumpToXY(false); //JumpPart do not center to selected features, Alternativeloy.
            }

            // The list the comment search built is replaced by the pads GetPads(true) returned,
            // and UpdateDialogButtons then jumps to index 0 of this list.
            selectedPads = pads;
            UpdateDialogButtons();

            Gf.RedisplayAllDataWindows();
            lgPart.ZoomSelectedPads();

            if (sb.Length > 0)
            {
                Clipboard.Clear();
                Clipboard.SetText(sb.ToString());
            }
        }

        /// <summary>
        /// Checks each pad's X2 component attribute or, where a part/pin name exists, its refdes
        /// and "refdes.pin" instead. The text is used as given, without trimming or upper-casing,
        /// so exact and substring tests are case-sensitive. It marks matches without adding them to
        /// selectedPads and returns whether any pad matched.
        /// </summary>
        private bool SearchX2AttribAndMark(ELayerGroup lg, string SearchText, bool IsExact, bool UseRegEx)
        {
            bool bSomethingFound = false;

            bool bFound = false;
            foreach (var dl in lg.GetLayerGroupEnumerator())
            {
                string strComp = "";
                foreach (var p in dl.GetPads())
                {
                    strComp = p.GetX2AttributeComponent();
                    string strPartPinName = "";

                    string refdes;
                    string pin;
                    if (p.GetX2AttributePartPinName(out refdes, out pin))
                    {
                        // Refdes U1 and pin 23 give "U1.23", so in exact mode the pad matches the
                        // text "U1" or "U1.23".
                        strPartPinName = string.Format("{0}.{1}", refdes, pin);
                        strComp = refdes;
                    }
                    // Reset for each pad so that a previous pad's match does not carry over.
                    bFound = false;
                    if (UseRegEx)
                    {
                        // Regex is used raw and case-sensitively.
                        bFound = Regex.IsMatch(strComp, SearchText) || Regex.IsMatch(strPartPinName, SearchText);
                    }
                    else if (IsExact)
                    {
                        bFound = SearchText == strComp || SearchText == strPartPinName;
                    }
                    else
                    {
                        // Empty values never match in substring mode, but any non-empty value
                        // contains an empty search text and matches it.
                        bool bSearchResultCompRefdes = string.IsNullOrEmpty(strComp) ? false : strComp.Contains(SearchText);
                        bool bSearchResultPartReference = string.IsNullOrEmpty(strPartPinName) ? false : strPartPinName.Contains(SearchText);

                        bFound = bSearchResultCompRefdes || bSearchResultPartReference;
                    }

                    if (bFound)
                    {
                        p.Mark();
                        bSomethingFound = true;
                    }
                }
            }
            return bSomethingFound;
        }

        /// <summary>
        /// Runs three checks on each pad in turn: comment entries, then the refdes attribute, then
        /// the text of text features; each later check runs only on pads not yet marked. Outside
        /// regex mode the text is trimmed and upper-cased and each value is upper-cased, so case is
        /// ignored. Every match is marked and appended to selectedPads.
        /// </summary>
        private bool SearchCommentAndMark(ELayerGroup lg, string text, bool bExact, bool UseRegEx)
        {
            // In regex mode the pattern and the comment both keep their case.
            string strSearch = UseRegEx ? text : text.Trim().ToUpper();

            bool bFoundBySearch = false;
            //first search keyword or case exactly
            foreach (EDatalayer dl in lg.GetLayerGroupEnumerator())
            {
                foreach (Pad p in dl.GetPads())
                {
                    //first search comment attribute point , Pad_comment is taken from attribute.
                    string sComment = UseRegEx ? p.GetPointCommentAttribute().Trim() : p.GetPointCommentAttribute().Trim().ToUpper();

                    // Pads without a comment go straight to the refdes and text checks.
                    if (!sComment.ISNullOrEmpty())
                    {
                        if (UseRegEx)
                        {
                            // A pad is marked and added once for every matching entry of
                            // CommentAttrib, so selectedPads can hold the same pad more than once.
                            foreach (var sEntry in new CommentAttrib(sComment))
                            {
                                if (Regex.IsMatch(sEntry, strSearch))
                                {
                                    p.Mark();
                                    bFoundBySearch = true;
                                    selectedPads.Add(p.AsPadInfo());
                                }
                            }
                        }
                        else if (bExact)
                        {

                            foreach (var sEntry in new CommentAttrib(sComment))
                            {
                                if (sEntry == strSearch)
                                {
                                    p.Mark();
                                    bFoundBySearch = true;
                                    selectedPads.Add(p.AsPadInfo());
                                }
                            }
                        }
                        else
                        {
                            // Substring mode tests the whole comment, not its entries. The text "
                            // u1 " becomes "U1" and matches the comment "c3 u12". An empty text
                            // matches every pad that has a comment.
                            if (sComment.Contains(strSearch))
                            {
                                p.Mark();
                                selectedPads.Add(p.AsPadInfo());
                                bFoundBySearch = true;
                            }
                        }
                    }

                    // IsMarked also reflects marks from earlier calls, such as a previous item in
                    // Search All, so those pads skip the refdes and text checks.
                    if (p.IsMarked == false)
                    {
                        //If pad hpin_refdes, pash pin + pad_refdes here, monor pin with comment
                        string strPartRefdes = p.GetRefDesAttribute();
                        if (!string.IsNullOrEmpty(strPartRefdes))
                        {
                            if (UseRegEx)
                            {
                                if (Regex.IsMatch(strPartRefdes, strSearch))
                                {
                                    p.Mark();
                                    selectedPads.Add(p.AsPadInfo());
                                    bFoundBySearch = true;
                                }
                            }
                            else if (bExact)
                            {
                                if (strPartRefdes.ToUpper() == strSearch)
                                {
                                    p.Mark();
                                    selectedPads.Add(p.AsPadInfo());
                                    bFoundBySearch = true;
                                }
                            }
                            else
                            {
                                if (strPartRefdes.ToUpper().Contains(strSearch))
                                {
                                    p.Mark();
                                    selectedPads.Add(p.AsPadInfo());
                                    bFoundBySearch = true;
                                }
                            }
                        }
                    }
                    if (p.IsMarked == false)
                    {
                        //search silkscreen text, if text
                        if (p.IsText)
                        {
                            TextProperties tp = p.GetTextProperties();
                            if (!string.IsNullOrEmpty(tp.Text))
                            {
                                if (UseRegEx)
                                {
                                    if (Regex.IsMatch(tp.Text, strSearch))
                                    {
                                        p.Mark();
                                        selectedPads.Add(p.AsPadInfo());
                                        bFoundBySearch = true;
                                    }
                                }
                                else if (bExact)
                                {
                                    if (tp.Text.ToUpper() == strSearch)
                                    {
                                        p.Mark();
                                        selectedPads.Add(p.AsPadInfo());
                                        bFoundBySearch = true;
                                    }
                                }
                                else
                                {
                                    if (tp.Text.ToUpper().Contains(strSearch))
                                    {
                                        p.Mark();
                                        selectedPads.Add(p.AsPadInfo());
                                        bFoundBySearch = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bFoundBySearch;
        }

        /// <summary>
        /// Marks silkscreen traces whose "RefDeg" line attribute matches. Exact and substring
        /// matching upper-case both the search text and the attribute value.
        /// </summary>
        private bool SearchSilkScreenAttribAndMark(ELayerGroup lg, string text,bool bExact, bool UseRegEx)
        {
            string strSearch = UseRegEx ? text : text.Trim().ToUpper();
            string strAttribKey = "RefDeg";
            string sAttribValue = "";

            bool bFoundBySearch = false;
            //first search keyword or case exactly
            foreach (EDatalayer dl in lg.GetLayerGroupEnumerator())
            {
                foreach (Trace t in dl.GetTraces(false))
                {
                    // sAttribValue is filled through ref and reused across traces; it is read only
                    // after the call reports that the attribute exists. Matching traces are marked
                    // but are not added to selectedPads.
                    if (t.GetLineUserAttribute(strAttribKey, ref sAttribValue))
                    {
                        if (UseRegEx)
                        {
                            if (Regex.IsMatch(sAttribValue, strSearch))
                            {
                                t.Mark();
                                bFoundBySearch = true;
                            }
                        }
                        else if (bExact)
                        {
                            if (sAttribValue.ToUpper() == strSearch)
                            {
                                t.Mark();
                                bFoundBySearch = true;
                            }
                        }
                        else
                        {
                            if (sAttribValue.ToUpper().Contains(strSearch))
                            {
                                t.Mark();
                                bFoundBySearch = true;
                            }

                        }
                    }
                }
            }

            return bFoundBySearch;
        }

        /// <summary>
        /// Marks parts on part layers whose trimmed, upper-cased refdes matches. Outside regex mode
        /// only the text before the first dot counts, so "u1.23" searches for "U1". In regex mode
        /// the untrimmed text is matched against the upper-cased refdes, so lower-case letters in
        /// the pattern do not match. Parts are not added to selectedPads.
        /// </summary>
        private bool SearchPartLayerAndMark(ELayerGroup lg, string text, bool bExact, bool UseRegEx)
        {
            string strSearch = UseRegEx ? text : text.Trim().ToUpper();
            string[] strArray = strSearch.Split(new char[] { '.' });
            if (strArray.Length > 0)
            {
                if (!UseRegEx)
                    strSearch = strArray[0];
            }

            string sRefDes = "";

            bool bFoundBySearch = false;
            //first search keyword or case exactly
            foreach (EDatalayer dl in lg.GetLayerGroupEnumerator())
            {
                if (dl.IsPartLayer())
                {
                    foreach (Part p in dl.GetParts())
                    {
                        sRefDes = p.RefDes.Trim().ToUpper();
                        if (!string.IsNullOrEmpty(sRefDes))
                        {
                            if (UseRegEx)
                            {
                                if (Regex.IsMatch(sRefDes, text))
                                {
                                    p.Mark();
                                    bFoundBySearch = true;
                                }
                            }
                            else if (bExact)
                            {
                                if (sRefDes == strSearch)
                                {
                                    p.Mark();
                                    bFoundBySearch = true;
                                }
                            }
                            else
                            {
                                // An empty search text is contained in every refdes, so every part
                                // that has a refdes is marked.
                                if (sRefDes.Contains(strSearch))
                                {
                                    p.Mark();
                                    bFoundBySearch = true;
                                }
                            }
                        }
                    }
                }
            }

            return bFoundBySearch;
        }

        /// <summary>
        /// //load clipboard text when window is activated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // ContentRendered is raised once, after the window's content first renders; later
            // reloads come from a right-click on the list.
            LoadItems();
        }

        /// <summary>
        /// Refills the list from clipboard text split on slashes, commas, spaces and line breaks.
        /// Empty pieces are dropped, so "U1, R2\r\nC3" gives U1, R2 and C3. Clearing the list
        /// raises no search, because the selection handler ignores changes that add no item.
        /// </summary>
        private void LoadItems()
        {
                lvSearchList.Items.Clear();
                char[] Delimiter = { '/', ',', '\n', ' ', '\r' };
                string[] arrStrings = ClipBoardHelper.GetTextFromClipboard().Trim().Split(Delimiter);
                if (arrStrings.Count() > 0)
                {
                    foreach (var item in arrStrings)
                    {
                        if (!string.IsNullOrEmpty(item))
                            lvSearchList.Items.Add(item);
                    }
                }
        }

        private void LvSearchList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // Only a newly selected item starts a search; the item is put in the search box first,
            // so the search and the box color both use it.
            if (e.AddedItems.Count > 0)
            {
                tbSearch.Text = e.AddedItems[0].ToString();
                HandleSearchCommentsAttribute(tbSearch.Text);
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // The window gets the preview pass first, so Enter starts a search from any focused
            // control in the dialog.
            if (e.Key == Key.Enter)
            {
                HandleSearchCommentsAttribute(tbSearch.Text);
                e.Handled = true;
            }

            base.OnPreviewKeyUp(e);
        }

        private void LvSearchList_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.RightButton == MouseButtonState.Released)//mouse up only
            {
                LoadItems();
            }
        }

        /// <summary>
        /// Search all clipboard items and mark found fatures all
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSearchAllInList_Click(object sender, RoutedEventArgs e)
        {
            // Runs the comment, part, X2 and net name searches for every list item (silkscreen is
            // not included), writing one line for each item and search that found nothing.
            // Gf.Unmark runs only once, before the loop. selectedPads is not cleared, so comment
            // matches are appended to the list left by the last single search.
            e.Handled = true;
            StringBuilder sb = new StringBuilder();

            ELayerGroup lgPart = new ELayerGroup(new LayerGroupTokenBuilder(LayerGroupToken.LayerPart).ToStringAND());
            Gf.Unmark();
            sb.Clear();
            // The clipboard is cleared first and written again only when some item was not found.
            Clipboard.Clear();

            foreach (string item in lvSearchList.Items)
            {
                //default search comment
                if (cbCommentAttribute.IsChecked.GetValueOrDefault())
                {
                    if (!SearchCommentAndMark(lgPart, item, cbExact.IsChecked.GetValueOrDefault(),cbRegEx.IsChecked.GetValueOrDefault()))
                    {
                        // With comment and part searches on, an item R9 that has no comment match
                        // but is a part refdes adds only the line "Comment Not Found: R9".
                        sb.AppendLine("Comment Not Found: " + item);
                    }
                }

                if (cbIncludePart.IsChecked.GetValueOrDefault())
                {
                    if (!SearchPartLayerAndMark(lgPart, item, cbExact.IsChecked.GetValueOrDefault(),cbRegEx.IsChecked.GetValueOrDefault()))
                    {
                        sb.AppendLine("Part Not Found: " + item);
                    }
                }

                if (cbIncludeX2.IsChecked.GetValueOrDefault())
                {
                    if (!SearchX2AttribAndMark(lgPart, item,cbExact.IsChecked.GetValueOrDefault(),cbRegEx.IsChecked.GetValueOrDefault()))
                    {
                        sb.AppendLine("X2 Attribute Not Found: " + item);
                    }
                }

                if (cbIncludeNetName.IsChecked.GetValueOrDefault())
                {
                    lgPart.SelectNetName(item.Trim(), false,cbRegEx.IsChecked.GetValueOrDefault());
                }
            }

            lgPart.ZoomSelectedPads();
            Gf.RedisplayAllDataWindows();

            if (sb.Length > 0)
            {
                MessageBox.Show("Some searh items not found. Check Clipboard for details.", "Search Failed");
                Clipboard.SetText(sb.ToString());
            }
        }

        private void btnReverse_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // UpdateDialogButtons disables Back at index 0, so this button cannot take the index
            // below 0.
            currentIndex -=1;
            UpdateDialogButtons();
        }

        private void btnForward_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Forward is enabled only below the last index, so this step stays inside
            // selectedPads.
            currentIndex +=1;
            UpdateDialogButtons();
        }

        private void JumptoLocation()
        {
            if (selectedPads.Count > 0)
            {
                // The count check stops an index past the end from being used; UpdateDialogButtons
                // calls this only for an index of 0 or more.
                if (selectedPads.Count > currentIndex)
                {
                    selectedPads[currentIndex].JumpToXY(false);
                    UpdateInfo();
                    Gf.ZoomIn();
                    Gf.ZoomOut();
                }
            }

        }

        private void UpdateInfo()
        {
            // Prefers the part pin name over the refdes for the label and the clipboard: refdes
            // "U1" with part pin "U1.23" shows and copies "U1.23". Size uses "##0.00###", which
            // gives two to five decimals, so 0.5 prints as 0.50 and 1.234567 as 1.23457. Total
            // List counts the clipboard list, not the matches. Each step overwrites the clipboard.
            string strDesc = selectedPads[currentIndex].AttributeRefDes.Trim();

            string sPartPin = selectedPads[currentIndex].AttributePartPin.Trim();
            if (!string.IsNullOrEmpty( sPartPin))
            {
                strDesc = sPartPin ?? "";
            }
            tblInfo.Text = "Total List = " + lvSearchList.Items.Count.ToString() + "\n"
                + "Size = " + selectedPads[currentIndex].RoundSize.ToString("##0.00###") + "\n"
                + "RefDes = " + strDesc + "\n" 
                +selectedPads[currentIndex].CommentAttribute.ToString();

            ClipBoardHelper.CopyMessageToClipboard (strDesc);
        }

        private void btnDistinctList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The default string equality is ordinal and case-sensitive, so "u1" and "U1" both
            // stay in the list.
            var distinctItems = lvSearchList.Items.OfType<string>().Distinct().ToList();

            lvSearchList.Items.Clear();
            foreach (var item in distinctItems)
            {
                lvSearchList.Items.Add(item);
            }
        }

        private void cbRegEx_Click(object sender, RoutedEventArgs e)
        {
            // Exact and RegEx exclude each other; with both off, the searches match substrings.
            if (cbRegEx.IsChecked.GetValueOrDefault())
            {
                cbExact.IsChecked = false;
            }
        }

        private void cbExact_Click(object sender, RoutedEventArgs e)
        {
            if (cbExact.IsChecked.GetValueOrDefault())
            {
                cbRegEx.IsChecked = false;
            }
        }

        private void tbSearch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left Shift key is tested; with it held down, a click copies the search text
            // to the clipboard.
            if (Keyboard.IsKeyDown(Key.LeftShift))
            {
                Clipboard.SetText(tbSearch.Text);
            }
        }
    }
}
