/// <summary>
/// Tutorial-guide display modes; each member's comment states whether the full panel shows and what
/// stays clickable.
/// </summary>
public enum GuideMethod
{
    Method1,    // 显示完整界面，遮罩黑色可点击，WorldButton可点击
    Method2,    // 显示完整界面，遮罩黑色可点击，WorldButton不可点击
    Method3,  	// 显示完整界面，遮罩黑色可点击，WorldButton不可点击
    NoBlack,    // 不显示完整界面，遮罩黑色不可点击，WorldButton可点击（手指动画一直显示，指向WorldButton）
    NoMessage,  // 不显示完整界面，遮罩黑色不可点击，WorldButton可点击（手指动画一直显示，指向WorldButton），引导对话框取消
}
