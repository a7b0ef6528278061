/* The attachments' upload plug-in (AttachmentModule.RegisterScript), which no file held: $(fileInput).filesUpload(options) posts
   the files chosen in the input, with options.data's fields, to options.url as one multipart form (the input's name, "Files"),
   and calls options.done with the answer or options.fail. */
(function ($) {
	$.fn.filesUpload = function (options) {
		var input = this[0];
		var form = new FormData();
		$.each(options.data || {}, function (name, value) { form.append(name, value); });
		for (var i = 0; i < input.files.length; i++)
			form.append(input.name, input.files[i]);
		$.ajax({ type: 'POST', url: options.url, data: form, processData: false, contentType: false })
			.done(options.done)
			.fail(options.fail);
		return this;
	};
})(jQuery);
