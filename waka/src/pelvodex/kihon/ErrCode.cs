namespace pelvodex.kihon
{
	/// <summary>
	/// Success is 0 and every failure is negative, so callers can test for a value below 0.
	/// </summary>
	public enum ErrCode
	{
		/// <summary>
		/// 成功
		/// </summary>
		hSuccess = 0,
		/// <summary>
		/// 失敗
		/// </summary>
		hFailure = -1,
		/// <summary>
		/// キャンセル
		/// </summary>
		hCancel = -2
	}

}
