namespace Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class WebResourcesGlobal
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WebResourcesGlobal()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager temp =
                        new global::System.Resources.ResourceManager("Resources.WebResourcesGlobal",
                            typeof(WebResourcesGlobal).Assembly);

                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string ArticleAddTimeText
        {
            get
            {
                return ResourceManager.GetString("ArticleAddTimeText", resourceCulture);
            }
        }

        public static string ArticleAuthorText
        {
            get
            {
                return ResourceManager.GetString("ArticleAuthorText", resourceCulture);
            }
        }

        public static string BargainorState0
        {
            get
            {
                return ResourceManager.GetString("BargainorState0", resourceCulture);
            }
        }

        public static string BargainorState1
        {
            get
            {
                return ResourceManager.GetString("BargainorState1", resourceCulture);
            }
        }

        public static string BargainorState2
        {
            get
            {
                return ResourceManager.GetString("BargainorState2", resourceCulture);
            }
        }

        public static string BargainorState3
        {
            get
            {
                return ResourceManager.GetString("BargainorState3", resourceCulture);
            }
        }

        public static string GoodCountBox_GoodsCountLabel
        {
            get
            {
                return ResourceManager.GetString("GoodCountBox_GoodsCountLabel", resourceCulture);
            }
        }

        public static string GoodCountBox_GoodsCountUnit
        {
            get
            {
                return ResourceManager.GetString("GoodCountBox_GoodsCountUnit", resourceCulture);
            }
        }

        public static string GoodCountBox_GrossLabel
        {
            get
            {
                return ResourceManager.GetString("GoodCountBox_GrossLabel", resourceCulture);
            }
        }

        public static string GoodCountBox_ShowCartBt
        {
            get
            {
                return ResourceManager.GetString("GoodCountBox_ShowCartBt", resourceCulture);
            }
        }

        public static string InvalidPageIndexErrorMessage
        {
            get
            {
                return ResourceManager.GetString("InvalidPageIndexErrorMessage", resourceCulture);
            }
        }

        public static string Loading
        {
            get
            {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }

        public static string LoginPageTitle
        {
            get
            {
                return ResourceManager.GetString("LoginPageTitle", resourceCulture);
            }
        }

        public static string MemberLogin_Login_AjaxErrorMessage
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_Login_AjaxErrorMessage", resourceCulture);
            }
        }

        public static string MemberLogin_Login_ErrorMessage
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_Login_ErrorMessage", resourceCulture);
            }
        }

        public static string MemberLogin_LoginBt
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_LoginBt", resourceCulture);
            }
        }

        public static string MemberLogin_LoginErrorSummary
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_LoginErrorSummary", resourceCulture);
            }
        }

        public static string MemberLogin_LoginOkTitle
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_LoginOkTitle", resourceCulture);
            }
        }

        public static string MemberLogin_MemberControlLink
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_MemberControlLink", resourceCulture);
            }
        }

        public static string MemberLogin_MemberNameLabel
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_MemberNameLabel", resourceCulture);
            }
        }

        public static string MemberLogin_MemberNameRequired_ErrorMessage
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_MemberNameRequired_ErrorMessage", resourceCulture);
            }
        }

        public static string MemberLogin_OutLinkButton
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_OutLinkButton", resourceCulture);
            }
        }

        public static string MemberLogin_PasswordLabel
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_PasswordLabel", resourceCulture);
            }
        }

        public static string MemberLogin_PasswordRequired_ErrorMessage
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_PasswordRequired_ErrorMessage", resourceCulture);
            }
        }

        public static string MemberLogin_RegMemberLabel
        {
            get
            {
                return ResourceManager.GetString("MemberLogin_RegMemberLabel", resourceCulture);
            }
        }

        public static string NoticeText
        {
            get
            {
                return ResourceManager.GetString("NoticeText", resourceCulture);
            }
        }

        public static string PageIndexOutOfRangeErrorMessage
        {
            get
            {
                return ResourceManager.GetString("PageIndexOutOfRangeErrorMessage", resourceCulture);
            }
        }

        public static string PagerSubmitButtonText
        {
            get
            {
                return ResourceManager.GetString("PagerSubmitButtonText", resourceCulture);
            }
        }

        public static string PicClassNameText
        {
            get
            {
                return ResourceManager.GetString("PicClassNameText", resourceCulture);
            }
        }

        public static string PleaseLoginText
        {
            get
            {
                return ResourceManager.GetString("PleaseLoginText", resourceCulture);
            }
        }

        public static string PurchaserState0
        {
            get
            {
                return ResourceManager.GetString("PurchaserState0", resourceCulture);
            }
        }

        public static string PurchaserState1
        {
            get
            {
                return ResourceManager.GetString("PurchaserState1", resourceCulture);
            }
        }

        public static string PurchaserState2
        {
            get
            {
                return ResourceManager.GetString("PurchaserState2", resourceCulture);
            }
        }

        public static string RequiredLabel
        {
            get
            {
                return ResourceManager.GetString("RequiredLabel", resourceCulture);
            }
        }

        public static string SearchModule_SearchButton
        {
            get
            {
                return ResourceManager.GetString("SearchModule_SearchButton", resourceCulture);
            }
        }

        public static string SiteMapPathContentText
        {
            get
            {
                return ResourceManager.GetString("SiteMapPathContentText", resourceCulture);
            }
        }

        public static string TopPageName
        {
            get
            {
                return ResourceManager.GetString("TopPageName", resourceCulture);
            }
        }

        public static string VoteModule_ShowButton
        {
            get
            {
                return ResourceManager.GetString("VoteModule_ShowButton", resourceCulture);
            }
        }

        public static string VoteModule_VoteButton
        {
            get
            {
                return ResourceManager.GetString("VoteModule_VoteButton", resourceCulture);
            }
        }

        public static string VoteModule_VoteMsg0
        {
            get
            {
                return ResourceManager.GetString("VoteModule_VoteMsg0", resourceCulture);
            }
        }

        public static string VoteModule_VoteMsg1
        {
            get
            {
                return ResourceManager.GetString("VoteModule_VoteMsg1", resourceCulture);
            }
        }

        public static string VoteModule_VoteMsg2
        {
            get
            {
                return ResourceManager.GetString("VoteModule_VoteMsg2", resourceCulture);
            }
        }

        public static string VoteModule_VoteUnit
        {
            get
            {
                return ResourceManager.GetString("VoteModule_VoteUnit", resourceCulture);
            }
        }
    }
}
