namespace profile.profile {
    
    
    /// <summary>
    /// joinleave_age 类。
    /// </summary>
    /// <remarks>
    /// 自动生成的类。
    /// </remarks>
    public partial class joinleave_age {
        
        /// <summary>
        /// ddl_timetypes 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.RadioButtonList ddl_timetypes;
        
        /// <summary>
        /// pl_year 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.PlaceHolder pl_year;
        
        /// <summary>
        /// ddl_fromyear 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_fromyear;
        
        /// <summary>
        /// ddl_frommonth 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_frommonth;
        
        /// <summary>
        /// ddl_toyear 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_toyear;
        
        /// <summary>
        /// ddl_tomonth 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddl_tomonth;
        
        /// <summary>
        /// cb_depts 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBoxList cb_depts;
        
        /// <summary>
        /// cb_age 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBoxList cb_age;
    }
}
