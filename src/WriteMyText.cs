/*
 * Types a dialogue line into a UI Text one character at a time, first swapping any exactly
 * matching English line for a fixed Chinese line. Start launches the coroutine when
 * StartInStarting is set, and other code may start writetheText itself. While typing, every button
 * in BTNs is non-interactable; after the last character they are re-enabled and the Skip button is
 * hidden. ChangeValue, wired to a press, sets a flag that the coroutine reads to shorten the delay
 * for the remaining characters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class WriteMyText : MonoBehaviour {

	/// <summary>
	/// Buttons locked for the whole typing run and unlocked once the last character has been shown.
	/// </summary>
	public UnityEngine.UI.Button[] BTNs;
	//Dialogue BOX
	public Text obj;
	public string text;
	/// <summary>
	/// Seconds waited after each character; at the default of 2, a 10-character line takes 20
	/// seconds to finish.
	/// </summary>
	public float speed=2f;
	/// <summary>
	/// Set by ChangeValue and cleared by the coroutine on its next character, so one press changes
	/// the speed once.
	/// </summary>
	private bool ChangeSpeed = false;
	public Button Skip;
	/// <summary>
	/// When false, nothing is typed until another caller starts writetheText.
	/// </summary>
	public bool StartInStarting = true;
	void Start () {

		Debug.Log ("!$! WriteMyText Start ==========================");
		if (StartInStarting) {
			StartCoroutine (writetheText (obj, text, speed));
		}

	}
	void Update(){


	}
	/// <summary>
	/// The parameters shadow the fields of the same names, so changes to text and speed here stay
	/// local to this run and the fields keep their values.
	/// </summary>
	public IEnumerator writetheText (Text obj, string text, float speed){


		Debug.Log ("!$! WriteMyText writetheText text = "+text);
		// Matching is exact and case-sensitive; any line not listed falls through and is typed
		// unchanged.
		if ("Lucy: Wake up cherry.".Equals (text)) {
			text = "露西:醒醒，樱桃。";
		} else if ("Lucy: Its time to go to school.".Equals (text)) {
			text = "露西:该上学了。";
		} else if ("Cherry: Yes mom.".Equals (text)) {
			text = "樱桃:是的妈妈。";
		} else if ("Lucy: Be at the table for breakfast in 10mins.".Equals (text)) {
			text = "露西:10分钟后到餐桌吃早餐。";
		}else if("It's Monday Morning. Wake up kids and serve them breakfast.".Equals(text)){
			text = "这是周一早上。叫醒孩子们，给他们端上早餐。";
		}


		else if("Take kids to car. Drive to school in time.".Equals(text)){
			text = "带孩子去汽车。按时开车上学。";
		}else if("Drive to the grocery store to buy household items.".Equals(text)){
			text = "开车去杂货店买日用品。";
		}else if("Reception: $10 for 2 bottles each.".Equals(text)){
			text = "前台:两瓶10美元。";
		}else if("Reception: $15 for salad.".Equals(text)){
			text = "前台:沙拉15美元。";
		}else if("Lucy: Whats the total?".Equals(text)){
			text = "露西:总共多少钱?";
		}else if("Reception: $35 madam. Cash or card?".Equals(text)){
			text = "开接待:35美元夫人。现金还是信用卡?";
		}else if("Lucy: Cash.".Equals(text)){
			text = "露西:现金。";
		}else if("Write a report and submit it to your boss in time.".Equals(text)){
			text = "写一份报告并及时提交给你的老板。";
		}else if("Lucy: I have done this urgent task.".Equals(text)){
			text = "露西:我已经完成了这个紧急任务。";
		}else if("Reception: Thank you! Have a nice day.".Equals(text)){
			text = "接待:谢谢!祝你过得愉快。";
		}else if("Boss: Let me see.".Equals(text)){
			text = "老板:让我看看。";
		}else if("Boss: Good job. This bill was a headache.".Equals(text)){
			text = "老板:好工作。这账单真让人头疼。";
		}else if("Lucy: Thank you Sir!".Equals(text)){
			text = "露西:谢谢你，先生!";
		}



		else if("It's lunch time. Visit the cafeteria and have lunch.".Equals(text)){
			text = "这是午餐时间。去自助餐厅吃午饭。";
		}else if("Lucy: What is for lunch today?".Equals(text)){
			text = "露西:今天午饭吃什么?";
		}else if("Chef: Chicken karahi.".Equals(text)){
			text = "厨师:鸡肉套餐。";
		}else if("Lucy: Looks delicious. Please add some curry too.".Equals(text)){
			text = "露西:看起来很好吃。请再加一些咖喱。";
		}else if("Chef: Sure!".Equals(text)){
			text = "厨师:当然!";
		}else if("Lucy: Thank you.".Equals(text)){
			text = "露西:谢谢。";
		}else if("Visit the bank to deposit utility bills.".Equals(text)){
			text = "到银行存水电费。";
		}else if("Pick your child from school and drive home.".Equals(text)){
			text = "把孩子从学校接回家。";
		}


		else if("Help cherry in her homework.".Equals(text)){
			text = "帮助切丽做家庭作业。";
		}else if("Cherry: Please mom help me with this puzzle.".Equals(text)){
			text = "切莉:妈妈，请帮我解这个谜吧。";
		}else if("Lucy: What its about?".Equals(text)){
			text = "露西:是关于什么的?";
		}else if("Cherry: Make me a lion.".Equals(text)){
			text = "彻丽:把我变成狮子吧。";
		}else if("Lucy: Let me do it for you.".Equals(text)){
			text = "露西:让我来帮你吧。";
		}


		else if("Give bath to your toddler.".Equals(text)){
			text = "给你蹒跚学步的孩子洗澡。";
		}else if("Help Smith in his task.".Equals(text)){
			text = "帮助史密斯完成他的任务。";
		}else if("Smith: Please mom help me with my homework.".Equals(text)){
			text = "史密斯:请妈妈帮我做作业。";
		}else if("Smith: Shapes.".Equals(text)){
			text = "史密斯:形状。";
		}else if("Lucy: Let me see.".Equals(text)){
			text = "露西:让我看看。";
		}


		else if("Help cherry in her coloring.".Equals(text)){
			text = "帮樱桃上色。";
		}else if("Cherry: Mom teach me how to do coloring.".Equals(text)){
			text = "彻丽:妈妈教我怎么上色。";
		}else if("Lucy: It's easy.".Equals(text)){
			text = "露西:很容易。";
		}else if("Cherry: I dont know which color to fill in.".Equals(text)){
			text = "彻丽:我不知道该填什么颜色。";
		}else if("Lucy: Let me give a try.".Equals(text)){
			text = "露西:让我试试。";
		}


		else if("Get cherry from the study room. Prepare dinner for everyone.".Equals(text)){
			text = "把樱桃从书房拿出来。为每个人准备晚餐。";
		}else if("Lucy: Are you done with your homework?".Equals(text)){
			text = "露西:你做完作业了吗?";
		}else if("Lucy: Change up and be at the table for dinner.".Equals(text)){
			text = "露西:换衣服，到餐桌上来吃晚饭。";
		}else if("Lucy: Your dad is waiting for you.".Equals(text)){
			text = "露西:你爸爸在等你。";
		}


		// Buttons are locked before the first wait so they can't be pressed mid-line; with an
		// empty text the loop never runs and they stay locked.
		foreach (Button btn in BTNs) {
			btn.interactable = false;
		}

		var currentText = string.Empty;
		// Overwritten by the first character in the same frame, before any wait, unless text is
		// empty.
		obj.text = "_";
		for (int i = 0; i < text.Length; i++) {
			currentText += text [i];
			obj.text = currentText + string.Empty;

			// Checked before each wait, so a wait already under way finishes first. For example,
			// on a 10-character line pressed during the 2 s wait after character 3, that wait
			// completes, then characters 4 to 10 wait 0.015 s each.
			if (ChangeSpeed) {
				ChangeSpeed = false;
				speed = 0.015f;
			}
			yield return new WaitForSeconds (speed);

			// Runs after the last character's wait, so the buttons unlock only once that delay
			// ends.
			if (i == text.Length - 1) {
				foreach (Button btn in BTNs) {
					btn.interactable = true;
				}
				if (Skip != null)
					Skip.gameObject.SetActive (false);
			}
				
		}
		// Leaves the full line shown; for empty text this replaces the underscore with an empty
		// string.
		obj.text = text;
	}
	/// <summary>
	/// Disables Skip so it can't be pressed again; the speed change takes effect at the coroutine's
	/// next character.
	/// </summary>
	public void ChangeValue(){
		ChangeSpeed = true;
		Skip.interactable = false;
	}

}
